/*
 * Holds inspector-assigned references for the recover-account dialog. It groups the main form's
 * labels and inputs, a confirmation panel and a get-PIN panel.
 */
using UnityEngine;

/// <summary>
/// Reference holder for the RecoverAccountDialog
/// </summary>
public class rRecoverAccountDialog : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel usernameLabel;
    public UILabel usernameInputField;
    public UILabel recoveryPinLabel;
    public UILabel recoveryPinInputField;
    public UILabel getUserPinLabel;
    public UILabel recoverAccountBtnLabel;

    /// <summary>
    /// Root object of the confirmation panel; its labels follow.
    /// </summary>
    public GameObject confirmationDialog;
    public UILabel confirmationDialogTitleLabel;
    public UILabel confirmationDialogMessageLabel;
    public UILabel confirmationDialogOkBtnLabel;
    public UILabel confirmationDialogCancelBtnLabel;

    /// <summary>
    /// Root object of the get-PIN panel; its labels, including the email field, follow.
    /// </summary>
    public GameObject getRecoveryPinDialog;
    public UILabel getRecoveryPinDialogTitleLabel;
    public UILabel getRecoveryPinDialogSubtitleLabel1;
    public UILabel getRecoveryPinDialogSubtitleLabel2;
    public UILabel getRecoveryPinDialogEmailInputField;
    public UILabel getRecoveryPinDialogEmailMyPinBtnLabel;

    public rRecoverAccountDialog() { }
}
