/*
 * Asks for the chat passcode before the chat settings can be changed. Open builds the dialog under
 * the HUD camera, registers Close with the view stack and localizes the labels through the cached
 * component. ValidatePasscode compares the entered text with GameData.ChatPasscode. On a match it
 * applies the chat settings change through cSettings and then closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using rStorage;

public class cEnterParentalLockCodeDialog : Singleton<cEnterParentalLockCodeDialog>
{
    // Reference to the EnterParentalLockCodeDialog.
    private rEnterParentalLockCodeDialog enterParentalLockCodeDialogRef;

    protected cEnterParentalLockCodeDialog()
    {
    }

    public void Open()
    {
        //Load the EnterParentalLockCodeDialog
        GameObject enterParentalLockCodeDialog = Instantiate(Resources.Load("EnterParentalLockCodeDialog")) as GameObject;

        // Add to View Stack
        Singleton<cViewStack>.Instance.PushView(enterParentalLockCodeDialog, Close);

        enterParentalLockCodeDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        enterParentalLockCodeDialog.transform.localPosition = Vector3.zero;
        enterParentalLockCodeDialog.transform.localScale = Vector3.one;

        this.enterParentalLockCodeDialogRef = enterParentalLockCodeDialog.GetComponent<rEnterParentalLockCodeDialog>();

        Init();
    }

    public void Init()
    {
        LocalizeAllLabels();
    }

    public void LocalizeAllLabels()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_PARENTAL_LOCK", enterParentalLockCodeDialogRef.titleLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ENTER_LOCK_CODE_SUBTITLE", enterParentalLockCodeDialogRef.subtitleLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_LOCK_CODE", enterParentalLockCodeDialogRef.lockCodeInputField);
        Singleton<cLocale>.Instance.SetLabelString("KEY_OK", enterParentalLockCodeDialogRef.okBtnLabel);
    }

    public void Close()
    {
        Destroy(enterParentalLockCodeDialogRef.gameObject);
        enterParentalLockCodeDialogRef = null;
    }

    public void ValidatePasscode()
    {
        // This is an exact, case-sensitive comparison. On a mismatch the dialog stays open so the
        // player can try again. ChangeChatSettings runs before Close, while the dialog still
        // exists.
        if (enterParentalLockCodeDialogRef.lockCodeInputField.GetComponent<UIInput>().text
                                    .Equals(Singleton<cData>.Instance.GameData.ChatPasscode))
        {
            Singleton<cSettings>.Instance.ChangeChatSettings();
            Close();
        }
        else
        {
            Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_WRONG_LOCK_CODE", cCommonDialog.dialogButtonType.Ok);
        }
    }
}
