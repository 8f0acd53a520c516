/*
 * Forwards every tap from the recover-account dialog and its two nested panels, the confirmation
 * and the get-PIN panel, to cRecoverAccountDialog. Each handler makes a single call.
 */
using UnityEngine;

/// <summary>
/// Event class for RecoverAccountDialog
/// </summary>
public class eRecoverAccountDialog : MonoBehaviour
{
    public void CloseTapped()
    {
        Singleton<cRecoverAccountDialog>.Instance.Close();
    }

    public void RecoverAccountTapped()
    {
        // Recovery tapping first validates the username and PIN; RecoverAccount itself runs from
        // the confirmation panel's OK.
        Singleton<cRecoverAccountDialog>.Instance.ValidateUsernameAndPin();
    }

    public void GetRecoveryPinButtonTapped()
    {
        Singleton<cRecoverAccountDialog>.Instance.OpenGetRecoveryPinDialog();
    }

    public void ConfirmationDialogOkButtonTapped()
    {
        Singleton<cRecoverAccountDialog>.Instance.RecoverAccount();
    }

    public void ConfirmationDialogCancelButtonTapped()
    {
        Singleton<cRecoverAccountDialog>.Instance.CloseConfirmationDialog();
    }

    public void GetRecoveryPinDialogCloseButtonTapped()
    {
        Singleton<cRecoverAccountDialog>.Instance.CloseGetRecoveryPinDialog();
    }

    public void GetRecoveryPinDialogEmailMyPinButtonTapped()
    {
        Singleton<cRecoverAccountDialog>.Instance.EmailPin();
    }

    public void userNameSubmit()
    {
        // Logs only the length of the current UIInput value, not its text.
        DebugUtility.Debug.Log("Text: " + UIInput.current.value.Length);
    }
}
