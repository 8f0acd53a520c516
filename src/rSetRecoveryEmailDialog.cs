/*
 * Holds the recovery-email dialog's labels; emailInputField's text is read as the typed address.
 */
using UnityEngine;

/// <summary>
/// Reference holder for the SetRecoveryEmailDialog.
/// </summary>
public class rSetRecoveryEmailDialog : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel subtitleLabel1;
    public UILabel subtitleLabel2;
    public UILabel subtitleLabel3;
    public UILabel emailInputField;
    public UILabel okBtnLabel;

	public rSetRecoveryEmailDialog() { }
}
