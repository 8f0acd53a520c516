/*
 * Holds the change-lock dialog's inspector-assigned labels: title, old, new and confirmation code
 * fields, and OK text.
 */
using UnityEngine;

/// <summary>
/// Reference holder for the ChangeParentalLockCodeDialog
/// </summary>
public class rChangeParentalLockCodeDialog : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel oldLockCodeInputField;
    public UILabel newLockCodeInputField;
    public UILabel confirmLockCodeInputField;
    public UILabel okBtnLabel;

    public rChangeParentalLockCodeDialog() { }
}
