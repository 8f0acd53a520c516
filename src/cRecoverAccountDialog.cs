/*
 * Drives the recover-another-account screen. It holds a main form plus two sub-panels, a
 * confirmation and a get-recovery-pin form, shown and hidden on the same prefab. The player enters
 * a name and recovery pin and confirms, and the request goes to cRecoverAccountDialogServer, which
 * calls back into the Show methods here when the server answers. Each sub-panel is pushed on the
 * view stack when opened, and closing it pushes the main form again with Close, so going back
 * returns to the form.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using rStorage;

public class cRecoverAccountDialog : Singleton<cRecoverAccountDialog>
{
    // Reference to the RecoverAccountDialog.
    private rRecoverAccountDialog recoverAccountDialogRef;

    /// <summary>
    /// The root of the instantiated prefab, kept so the sub-panel closers can push it back on the
    /// view stack.
    /// </summary>
    public GameObject menu;

    protected cRecoverAccountDialog()
    {
    }

    public void Open()
    {
        //Load the RecoverAccountDialog
        menu = Instantiate(Resources.Load("RecoverAccountDialog")) as GameObject;

        // When the HUD camera is missing, the loading view's camera is used as the parent instead.
        if(Singleton<cHUD>.Instance.hudRefs.camera != null)
        {
            menu.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        }
        else
        {
            menu.transform.parent = Singleton<cLoadingView>.Instance.refLoading.camera.gameObject.transform;
        }


        // Add to View Stack
        Singleton<cViewStack>.Instance.PushView(menu, Close);

        menu.transform.localPosition = Vector3.zero;
        menu.transform.localScale = Vector3.one;

        this.recoverAccountDialogRef = menu.GetComponent<rRecoverAccountDialog>();

        Init();
    }

    public void Init()
    {
        LocalizeAllDialogLabels();

        // Both sub-panels start hidden and are shown by OpenConfirmationDialog and
        // OpenGetRecoveryPinDialog.
        recoverAccountDialogRef.confirmationDialog.SetActive(false);
        recoverAccountDialogRef.getRecoveryPinDialog.SetActive(false);

        // Caps the name field at GameData.MaximumUsernameLength characters.
        recoverAccountDialogRef.usernameInputField
                .GetComponent<UIInput>().characterLimit = Singleton<cData>.Instance.GameData.MaximumUsernameLength;
    }

    public void LocalizeAllDialogLabels()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVER_ANOTHER_ACCOUNT", recoverAccountDialogRef.titleLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_PLAYERNAME", recoverAccountDialogRef.usernameLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVERY_PIN", recoverAccountDialogRef.recoveryPinLabel);
        // This label is set directly, not through SetLabelString, so the text can be wrapped in
        // NGUI underline markup.
        recoverAccountDialogRef.getUserPinLabel.text = "[u]" + Singleton<cLocale>.Instance.GetString("KEY_GET_RECOVERY_PIN") + "[/u]";
        Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVER", recoverAccountDialogRef.recoverAccountBtnLabel);

        Singleton<cLocale>.Instance.SetLabelString("KEY_CONFIRMATION", recoverAccountDialogRef.confirmationDialogTitleLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_OK", recoverAccountDialogRef.confirmationDialogOkBtnLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_CANCEL", recoverAccountDialogRef.confirmationDialogCancelBtnLabel);

        Singleton<cLocale>.Instance.SetLabelString("KEY_GET_RECOVERY_PIN", recoverAccountDialogRef.getRecoveryPinDialogTitleLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_GET_RECOVERY_PIN_SUBTITLE_1", recoverAccountDialogRef.getRecoveryPinDialogSubtitleLabel1);
        Singleton<cLocale>.Instance.SetLabelString("KEY_GET_RECOVERY_PIN_SUBTITLE_2", recoverAccountDialogRef.getRecoveryPinDialogSubtitleLabel2);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ENTER_EMAIL_HERE", recoverAccountDialogRef.getRecoveryPinDialogEmailInputField);
        Singleton<cLocale>.Instance.SetLabelString("KEY_EMAIL_MY_PIN", recoverAccountDialogRef.getRecoveryPinDialogEmailMyPinBtnLabel);
    }

    public void Close()
    {
        Destroy(recoverAccountDialogRef.gameObject);
        recoverAccountDialogRef = null;

        // If cErrorHandler reports a device error, the welcome-back screen is opened once the
        // dialog is gone.
        if (Singleton<cErrorHandler>.Instance.deviceError)
        {
            Singleton<cWelcomeBack>.Instance.Open();
        }
    }

    public void ValidateUsernameAndPin()
    {
        // Requires a non-empty name and a pin of exactly 9 characters. An 8-character pin or an
        // empty name shows the same invalid-name message.
        if (recoverAccountDialogRef.usernameInputField.text.Length > 0 && recoverAccountDialogRef.recoveryPinInputField.text.Length == 9)
        {
            OpenConfirmationDialog();
        }
        else
        {
            ShowInvalidNameOrPinDialog();
        }
    }

    public void RecoverAccount()
    {
        // The confirmation panel is closed first, which pushes the main form back on the view
        // stack. The loader stays up until the server callback hides it.
        CloseConfirmationDialog();
        Singleton<SNSLoader>.Instance.Show();
        string username = recoverAccountDialogRef.usernameInputField.text;
        string recoveryPin = recoverAccountDialogRef.recoveryPinInputField.text;
        Singleton<cRecoverAccountDialogServer>.Instance.RecoverAccount(username, recoveryPin);
    }

    public void EmailPin()
    {
        string emailAddress = recoverAccountDialogRef.getRecoveryPinDialogEmailInputField.text;
        // The loader is shown only when a request is actually sent. An address that fails
        // GenericHelper.IsEmailAddressValid gets an error dialog instead.
        if (GenericHelper.IsEmailAddressValid(emailAddress))
        {            
            Singleton<SNSLoader>.Instance.Show();
            Singleton<cRecoverAccountDialogServer>.Instance.EmailPin(emailAddress);
        }
        else
        {
            Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_INVALID_EMAIL", cCommonDialog.dialogButtonType.Ok);
        }
    }

    public void ShowPinEmailedDialog()
    {
        Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_RECOVERY_PIN_EMAILED", cCommonDialog.dialogButtonType.Ok);
        CloseGetRecoveryPinDialog();
    }

    public void ShowInternalServerErrorDialog()
    {
        Singleton<cCommonDialog>.Instance.Show("KEY_FAILED", "KEY_INTERNAL_SERVER_ERROR", cCommonDialog.dialogButtonType.Ok);
        // Unlike the other result dialogs, this one also closes the whole recovery dialog.
        Close();
    }

    public void ShowInvalidNameOrPinDialog()
    {
        Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_INVALID_PLAYER_NAME", cCommonDialog.dialogButtonType.Ok);
    }

    public void ShowInvalidEmailDialog()
    {
        Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_INVALID_EMAIL", cCommonDialog.dialogButtonType.Ok);
    }

    public void ShowAccountRecoveredDialog()
    {
        // ReconnectGame is passed as the OK callback, so the connection is retried only after the
        // player dismisses the message.
        Singleton<cCommonDialog>.Instance.Show("KEY_ACCOUNT_RECOVERED", "KEY_RESTART_GAME", cCommonDialog.dialogButtonType.Ok, ReconnectGame);
    }

    public void ReconnectGame()
    {
        Singleton<cLoading>.Instance.RetryConnection();
    }

    public void OpenConfirmationDialog()
    {
        // FMT_NAME is replaced by the entered name in the localized confirmation text.
        Dictionary<string, string> fmtVars = new Dictionary<string, string>();
        fmtVars.Add("FMT_NAME", recoverAccountDialogRef.usernameInputField.text);

        recoverAccountDialogRef.confirmationDialogMessageLabel.text = Singleton<cLocale>.Instance
                                        .GetStringWithFormat("KEY_ARE_YOU_SURE_TO_RECOVER", fmtVars);

        recoverAccountDialogRef.confirmationDialog.SetActive(true);
        Singleton<cViewStack>.Instance.PushView(recoverAccountDialogRef.confirmationDialog, CloseConfirmationDialog);
    }

    public void CloseConfirmationDialog()
    {
        recoverAccountDialogRef.confirmationDialog.SetActive(false);
        // Pushing the main form with Close makes it the current view again once the sub-panel is
        // hidden.
        Singleton<cViewStack>.Instance.PushView(menu, Close);
    }

    public void OpenGetRecoveryPinDialog()
    {
        recoverAccountDialogRef.getRecoveryPinDialog.SetActive(true);
        Singleton<cViewStack>.Instance.PushView(recoverAccountDialogRef.getRecoveryPinDialog, CloseGetRecoveryPinDialog);
    }

    public void CloseGetRecoveryPinDialog()
    {
        recoverAccountDialogRef.getRecoveryPinDialog.SetActive(false);
        Singleton<cViewStack>.Instance.PushView(menu, Close);
    }
}
