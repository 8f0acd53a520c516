/*
 * Lets the player choose a chat passcode for the first time and ties that choice to the chat
 * settings held in cSettings. Open builds the dialog under the HUD camera and registers Close with
 * the view stack. SetPassCode and Close both read cSettings.IsLockButtonTapped and
 * GameData.IsFirstTimeEnablingWorldChat, so how the dialog was reached decides whether closing it
 * changes the chat settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using rStorage;

public class cSetParentalLockDialog : Singleton<cSetParentalLockDialog>
{
    // Reference to the SetParentalLockDialog.
    private rSetParentalLockDialog setParentalLockDialogRef;

    protected cSetParentalLockDialog()
    {
    }

    public void Open()
    {      
        //Load the SetParentalLockDialog
        GameObject setParentalLockDialog = Instantiate(Resources.Load("SetParentalLockDialog")) as GameObject;

        // Add to View Stack
        Singleton<cViewStack>.Instance.PushView(setParentalLockDialog, Close);

        setParentalLockDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        setParentalLockDialog.transform.localPosition = Vector3.zero;
        setParentalLockDialog.transform.localScale = Vector3.one;

        this.setParentalLockDialogRef = setParentalLockDialog.GetComponent<rSetParentalLockDialog>();

        Init();
    }

    public void Init()
    {
        LocalizeAllLabels();
    }

    public void LocalizeAllLabels()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_SET_LOCK_CODE_TITLE", setParentalLockDialogRef.titleLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_SET_LOCK_CODE_SUBTITLE", setParentalLockDialogRef.subtitleLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_LOCK_CODE", setParentalLockDialogRef.lockCodeInputField);
        Singleton<cLocale>.Instance.SetLabelString("KEY_CONFIRM_CODE", setParentalLockDialogRef.confirmLockCodeInputField);
        Singleton<cLocale>.Instance.SetLabelString("KEY_OK", setParentalLockDialogRef.okBtnLabel);
    }

    public void Close()
    {
        // Close runs both after a successful set and when the dialog is dismissed. If it is
        // dismissed while world chat is being enabled for the first time, and not via the lock
        // button, it clears the first-time flag and still changes the chat settings. If it was
        // reached via the lock button, it only resets that flag.
        if(Singleton<cData>.Instance.GameData.IsFirstTimeEnablingWorldChat && !Singleton<cSettings>.Instance.IsLockButtonTapped())
        {
            Singleton<cData>.Instance.GameData.IsFirstTimeEnablingWorldChat = false;
            Singleton<cSettings>.Instance.ChangeChatSettings();
        }
        else if(Singleton<cSettings>.Instance.IsLockButtonTapped())
        {
            Singleton<cSettings>.Instance.UpdateIsLockButtonTappedValue(false);
        }
        Destroy(setParentalLockDialogRef.gameObject);
    }

    public void SetPassCode()
    {
        if (setParentalLockDialogRef.lockCodeInputField.GetComponent<UIInput>().text
                                    .Equals(setParentalLockDialogRef.confirmLockCodeInputField.GetComponent<UIInput>().text))
        {
            // The codes must match and be at least 4 characters; for example, 123 typed twice
            // shows KEY_INVALID_LOCK_CODE.
            if (setParentalLockDialogRef.lockCodeInputField.GetComponent<UIInput>().text.Length < 4)
            {
                Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_INVALID_LOCK_CODE", cCommonDialog.dialogButtonType.Ok);
            }
            else
            {
                Singleton<cData>.Instance.GameData.IsFirstTimeEnablingWorldChat = false;
                Singleton<cData>.Instance.GameData.ChatPasscode = setParentalLockDialogRef.lockCodeInputField.GetComponent<UIInput>().text;
                Singleton<cData>.Instance.GameData.IsChatPasscodeSet = true;

                // If the dialog was opened from the lock button, the tap flag is reset and the
                // chat settings are left alone; otherwise the chat settings change is applied now.
                if (Singleton<cSettings>.Instance.IsLockButtonTapped())
                {
                    Singleton<cSettings>.Instance.UpdateIsLockButtonTappedValue(false);
                }
                else
                {
                    Singleton<cSettings>.Instance.ChangeChatSettings();
                }

                Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_LOCK_CODE_SET", cCommonDialog.dialogButtonType.Ok);
                // By now the first-time flag and the tap flag are both false, so Close skips both
                // branches and only destroys the dialog.
                Close();
            }
        }
        else
        {
            Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_LOCK_CODE_NOT_MATCHING", cCommonDialog.dialogButtonType.Ok);
        }
    }
}
