using UnityEngine;

/// <summary>
/// Reference holder for the SetParentalLockDialog
/// </summary>
public class rSetParentalLockDialog : MonoBehaviour
{
    /// <summary>
    /// Reference holder for the set passcode dialog, with an entry field and a confirm field.
    /// </summary>
    public UILabel titleLabel;
    public UILabel subtitleLabel;
    public UILabel lockCodeInputField;
    public UILabel confirmLockCodeInputField;
    public UILabel okBtnLabel;

    protected rSetParentalLockDialog() { }
}
