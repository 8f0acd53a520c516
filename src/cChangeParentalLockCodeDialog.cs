/*
 * Lets the player replace the chat passcode stored in GameData. Open instantiates the dialog
 * prefab, registers it on the view stack with Close as its callback, attaches it under the HUD
 * camera and localizes its labels through the component reference it caches. ChangePasscode and
 * Close work through that cached reference, so Open must run first. ChangePasscode writes the new
 * code only after three checks pass, and reports each outcome through a common dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using rStorage;

public class cChangeParentalLockCodeDialog : Singleton<cChangeParentalLockCodeDialog>
{
    // Reference to the ChangeParentalLockDialog.
    private rChangeParentalLockCodeDialog changeParentalLockDialogRef;

    protected cChangeParentalLockCodeDialog()
    {
    }

    public void Open()
    {
        //Load the ChangeParentalLockDialog
        GameObject changeParentalLockDialog = Instantiate(Resources.Load("ChangeParentalLockCodeDialog")) as GameObject;

        // Add to View Stack
        Singleton<cViewStack>.Instance.PushView(changeParentalLockDialog, Close);

        // Setting transform.parent keeps the world position, so the local position and scale are
        // reset next to centre the dialog on the camera at unit scale.
        changeParentalLockDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        changeParentalLockDialog.transform.localPosition = Vector3.zero;
        changeParentalLockDialog.transform.localScale = Vector3.one;

        this.changeParentalLockDialogRef = changeParentalLockDialog.GetComponent<rChangeParentalLockCodeDialog>();

        Init();
    }

    public void Init()
    {
        LocalizeAllLabels();
    }

    /// <summary>
    /// Each key is looked up in cLocale and written to the matching label or input field on the
    /// cached dialog.
    /// </summary>
    public void LocalizeAllLabels()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_CHANGE_LOCK_CODE", changeParentalLockDialogRef.titleLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_OLD_LOCK_CODE", changeParentalLockDialogRef.oldLockCodeInputField);
        Singleton<cLocale>.Instance.SetLabelString("KEY_NEW_LOCK_CODE", changeParentalLockDialogRef.newLockCodeInputField);
        Singleton<cLocale>.Instance.SetLabelString("KEY_CONFIRM_CODE", changeParentalLockDialogRef.confirmLockCodeInputField);
        Singleton<cLocale>.Instance.SetLabelString("KEY_OK", changeParentalLockDialogRef.okBtnLabel);
    }

    public void Close()
    {
        // Clearing the reference ties it to a single Open, so any later call needs a new Open.
        Destroy(changeParentalLockDialogRef.gameObject);
        changeParentalLockDialogRef = null;
    }

    public void ChangePasscode()
    {
        string oldPassCode = changeParentalLockDialogRef.oldLockCodeInputField
                                                        .GetComponent<UIInput>().text;
        string newPassCode = changeParentalLockDialogRef.newLockCodeInputField
                                                        .GetComponent<UIInput>().text;
        string confirmPassCode = changeParentalLockDialogRef.confirmLockCodeInputField
                                                        .GetComponent<UIInput>().text;

        // The checks run in order and the first failure picks the message: a wrong old code, then
        // new and confirm differing, then a new code under 4 characters. For example, with the old
        // code correct and 12 typed as both new and confirm, the length check shows
        // KEY_INVALID_LOCK_CODE. With new 1234 and confirm 1235 it stops at the mismatch.
        // String.Equals here is an exact, case-sensitive comparison.
        if (changeParentalLockDialogRef.oldLockCodeInputField.GetComponent<UIInput>().text
                                    .Equals(Singleton<cData>.Instance.GameData.ChatPasscode))
        {
            if (changeParentalLockDialogRef.newLockCodeInputField.GetComponent<UIInput>().text
                                    .Equals(changeParentalLockDialogRef.confirmLockCodeInputField
                                                .GetComponent<UIInput>().text))
            {
                if (changeParentalLockDialogRef.newLockCodeInputField.GetComponent<UIInput>().text.Length < 4)
                {
                    Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_INVALID_LOCK_CODE", cCommonDialog.dialogButtonType.Ok);
                }
                else
                {
                    // The dialog stays open after success; only the stored passcode changes.
                    Singleton<cData>.Instance.GameData.ChatPasscode = changeParentalLockDialogRef.newLockCodeInputField
                                                                        .GetComponent<UIInput>().text;
                    Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "LockcodeChanged", cCommonDialog.dialogButtonType.Ok);
                }
            }
            else
            {
                Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_LOCK_CODE_NOT_MATCHING", cCommonDialog.dialogButtonType.Ok);
            }
        }
        else
        {
            Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_WRONG_LOCK_CODE", cCommonDialog.dialogButtonType.Ok);
        }
    }
}
