/*
 * Offers a choice between English and Chinese on a panel under the HUD camera. Each choice sets
 * the language in cLocale by its SystemLanguage value and then retries the connection through
 * cLoading.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class cLanguageSelect : Singleton<cLanguageSelect>
{
    private rLanguageSelect _languageSelectRef;

    public cLanguageSelect()
    {
    }

    public void Open()
    {
        GameObject menu = Instantiate(Resources.Load("LanguageSelectPanel")) as GameObject;

        Singleton<cViewStack>.Instance.PushView(menu, Close);

        menu.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        menu.transform.localPosition = Vector3.zero;
        menu.transform.localScale = Vector3.one;

        _languageSelectRef = menu.GetComponent<rLanguageSelect>();

        Singleton<cLocale>.Instance.SetLabelString("KEY_SELECT_LANGUAGE", _languageSelectRef.title);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ENGLISH", _languageSelectRef.englishButtonLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_CHINESE", _languageSelectRef.chineseButtonLabel);
    }

    public void Close()
    {
        // The panel is not destroyed at once; destruction waits one frame through CloseNextFrame.
        StartCoroutine(CloseNextFrame());
    }

    public void SwitchToEnglish()
    {
        // The enum is cast to int because SelectLanguage takes the numeric value.
        Singleton<cLocale>.Instance.SelectLanguage((int)SystemLanguage.English);
        Singleton<cLoading>.Instance.RetryConnection();
    }

    public void SwitchToChinese()
    {
        Singleton<cLocale>.Instance.SelectLanguage((int)SystemLanguage.Chinese);
        Singleton<cLoading>.Instance.RetryConnection();
    }

    /// <summary>
    /// Yielding null resumes the coroutine on the next frame, so the panel is destroyed only after
    /// the rest of the current frame has run.
    /// </summary>
    IEnumerator CloseNextFrame()
    {
        yield return null;
        NGUITools.Destroy(_languageSelectRef.gameObject);
    }

}
