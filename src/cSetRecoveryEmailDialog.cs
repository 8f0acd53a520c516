/*
 * Runs the recovery-email dialog. Open instantiates the prefab, pushes it on the view stack with
 * Close as its callback, places it under the HUD camera, and then fills its labels and input.
 * SetEmail checks the typed address locally before handing it to cSetRecoveryEmailDialogServer,
 * whose response handler calls back into the Show methods here. Every method goes through the same
 * dialog reference, which Close sets to null, so these methods work only while the dialog is open.
 */
using UnityEngine;

/// <summary>
/// Engine Class for the SetRecoveryEmailDialog.
/// </summary>
public class cSetRecoveryEmailDialog : Singleton<cSetRecoveryEmailDialog>
{
    /// <summary>
    /// Set in Open and cleared in Close; no method here checks it for null.
    /// </summary>
    private rSetRecoveryEmailDialog setRecoveryEmailDialogRef;

    protected cSetRecoveryEmailDialog() {}
	
	//Opens this view under the HUD camera transform, sets stacking and references accordingly
    public void Open()
    {
        GameObject setRecoveryEmailDialogObj = (GameObject)GameObject.Instantiate(Resources.Load("SetRecoveryEmailDialog"));
        Singleton<cViewStack>.Instance.PushView(setRecoveryEmailDialogObj, Close);
        // Assigning transform.parent keeps the world position, so the local position and scale are
        // reset afterwards to put the dialog at the camera's origin at unit scale.
        setRecoveryEmailDialogObj.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        setRecoveryEmailDialogObj.transform.localPosition = Vector3.zero;
        setRecoveryEmailDialogObj.transform.localScale = Vector3.one;
        // The reference must be cached before Init, because Init and everything it calls read it.
        setRecoveryEmailDialogRef = setRecoveryEmailDialogObj.GetComponent<rSetRecoveryEmailDialog>();
            
        Init();
    }

    public void Init()
    {
        // Labels are localized first, so a stored email written into the input next replaces the
        // placeholder text.
        LocalizeAllDialogLabels();

        // The input is prefilled only when EmailID is non-null, non-empty and not "5010";
        // otherwise it keeps the localized placeholder.
        if (Singleton<cData>.Instance.PlayerData.EmailID != null && !Singleton<cData>.Instance.PlayerData.EmailID.Equals("5010") && !Singleton<cData>.Instance.PlayerData.EmailID.Equals(string.Empty))
        {
            setRecoveryEmailDialogRef.emailInputField.text = Singleton<cData>.Instance.PlayerData.EmailID;
        }
    }

    public void LocalizeAllDialogLabels()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVERY_EMAIL", setRecoveryEmailDialogRef.titleLabel);

        var tags = new System.Collections.Generic.Dictionary<string, string>();
        // The subtitle's FMT_NAME tag is filled with the player's name.
        tags.Add("FMT_NAME", Singleton<cData>.Instance.PlayerData.PlayerName);
        setRecoveryEmailDialogRef.subtitleLabel1.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_RECOVERY_EMAIL_SUBTITLE_1", tags);

		Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVERY_EMAIL_SUBTITLE_2", setRecoveryEmailDialogRef.subtitleLabel2);
        Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVERY_EMAIL_SUBTITLE_3", setRecoveryEmailDialogRef.subtitleLabel3);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ENTER_EMAIL_HERE", setRecoveryEmailDialogRef.emailInputField);
        Singleton<cLocale>.Instance.SetLabelString("KEY_OK", setRecoveryEmailDialogRef.okBtnLabel);
    }

	//Closes this view and destroys its references
    public void Close()
    {
        Object.Destroy(setRecoveryEmailDialogRef.gameObject);
        setRecoveryEmailDialogRef = null;
    }

    public void SetEmail()
    {
        string emailId = setRecoveryEmailDialogRef.emailInputField.text;
        if (GenericHelper.IsEmailAddressValid(emailId))
        {
            // The dialog stays open while the request runs; the outcome arrives through the server
            // class's callbacks, which call the Show methods below.
            Singleton<cSetRecoveryEmailDialogServer>.Instance.registerEmail(emailId, "5003");
        }
        else
        {
            // The dialog stays open, so the user can correct the address.
            Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_INVALID_EMAIL", cCommonDialog.dialogButtonType.Ok, null);
        }
    }

    public void ShowThisEmailAlreadyRegisteredDialog()
    {
        Singleton<cCommonDialog>.Instance.Show("KEY_FAILED", "KEY_EMAIL_ALREADY_REGISTERED", cCommonDialog.dialogButtonType.Ok, null);
    }

    public void ShowInvalidEmailDialog()
    {
        Singleton<cCommonDialog>.Instance.Show("KEY_FAILED", "KEY_INVALID_EMAIL", cCommonDialog.dialogButtonType.Ok, null);
        Close();
    }

    public void ShowInternalServerErrorDialog()
    {
        Singleton<cCommonDialog>.Instance.Show("KEY_FAILED", "KEY_INTERNAL_SERVER_ERROR", cCommonDialog.dialogButtonType.Ok, null);
        Close();
    }

    public void ShowAnotherEmailRegisteredDialog()
    {
        // Reads the input before anything closes the dialog and passes the typed address on; this
        // dialog itself stays open.
        Singleton<cEmailAlreadyExistsDialog>.Instance.Open(setRecoveryEmailDialogRef.emailInputField.text);
    }

    public void ShowEmailSuccessfullyRegisteredDialog()
    {
        Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_EMAIL_SUCCESSFULLY_REGISTERED", cCommonDialog.dialogButtonType.Ok, null);
        // Only the success, invalid-email and server-error outcomes close the dialog; the other
        // outcomes leave it open for another try.
        Close();
    }

    public void ShowUnableToRegisterEmailDialog()
    {
        Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_UNABLE_TO_REGISTER_EMAIL", cCommonDialog.dialogButtonType.Ok, null);
    }
}
