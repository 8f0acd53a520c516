/*
 * Shows a confirmation when an email is already registered and lets the player go on registering
 * it anyway. Open remembers the email and builds the dialog under the HUD camera.
 * ContinueRegisterEmail sends that remembered address to
 * cSetRecoveryEmailDialogServer.registerEmail, and Close also closes the set-recovery-email
 * dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using rStorage;

public class cEmailAlreadyExistsDialog : Singleton<cEmailAlreadyExistsDialog>
{
    private rEmailAlreadyExistsDialog emailAlreadyExistDialogRef;
    /// <summary>
    /// Kept from Open so ContinueRegisterEmail can send the same address.
    /// </summary>
    private string alreadyExistingEmail;

    protected cEmailAlreadyExistsDialog()
    {
    }

    public void Open(string email)
    {
        this.alreadyExistingEmail = email;
        GameObject emailAlreadyExistsDialog = Instantiate(Resources.Load("EmailAlreadyExistsDialog")) as GameObject;

        // Add to View Stack
        Singleton<cViewStack>.Instance.PushView(emailAlreadyExistsDialog, Close);

        emailAlreadyExistsDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        emailAlreadyExistsDialog.transform.localPosition = Vector3.zero;
        emailAlreadyExistsDialog.transform.localScale = Vector3.one;

        emailAlreadyExistDialogRef = emailAlreadyExistsDialog.GetComponent<rEmailAlreadyExistsDialog>();

        Init();
    }

    public void Init()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_CONFIRMATION", emailAlreadyExistDialogRef.title);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ANOTHER_EMAIL_REGISTERED", emailAlreadyExistDialogRef.message);
        Singleton<cLocale>.Instance.SetLabelString("KEY_CONTINUE", emailAlreadyExistDialogRef.buttonText);
    }

    public void Close()
    {
        // The set-recovery-email dialog is closed along with this one, so dismissing this dialog
        // dismisses that one too.
        Singleton<cSetRecoveryEmailDialog>.Instance.Close();
        Destroy(emailAlreadyExistDialogRef.gameObject);
        emailAlreadyExistDialogRef = null;
    }

    public void ContinueRegisterEmail()
    {
        string email = this.alreadyExistingEmail;

        Singleton<cSetRecoveryEmailDialogServer>.Instance.registerEmail(email, "5002");

        // Only the panel object is destroyed here; Close is not called, so the set-recovery-email
        // dialog is left as it is.
        Destroy(emailAlreadyExistDialogRef.gameObject);
    }
}
