/*
 * Forwards the language panel's English, Chinese and close clicks to cLanguageSelect, one handler
 * per button.
 */
using UnityEngine;

/// <summary>
/// The event class for the LanguageSelect.
/// </summary>
public class eLanguageSelect : MonoBehaviour
{
    public void EnglishButtonClicked()
    {
        Singleton<cLanguageSelect>.Instance.SwitchToEnglish();
    }

    public void ChineseButtonClicked()
    {
        Singleton<cLanguageSelect>.Instance.SwitchToChinese();
    }

    public void CloseButtonClicked()
    {
        Singleton<cLanguageSelect>.Instance.Close();
    }
}
