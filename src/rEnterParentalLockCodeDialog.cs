using UnityEngine;

/// <summary>
/// Reference holder for the EnterParentalLockCodeDialog
/// </summary>
public class rEnterParentalLockCodeDialog : MonoBehaviour
{
    /// <summary>
    /// Reference holder for the enter passcode dialog; fields are assigned in the prefab.
    /// </summary>
    public UILabel titleLabel;
    public UILabel subtitleLabel;
    public UILabel lockCodeInputField;
    public UILabel okBtnLabel;

    public rEnterParentalLockCodeDialog() { }
}
