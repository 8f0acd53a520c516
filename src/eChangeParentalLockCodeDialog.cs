/*
 * Forwards the change-lock dialog's close and OK taps to cChangeParentalLockCodeDialog; OK
 * triggers ChangePasscode there.
 */
using UnityEngine;

/// <summary>
/// Event class for ChangeParentalLockCodeDialog
/// </summary>
public class eChangeParentalLockCodeDialog : MonoBehaviour
{
    public void CloseTapped()
    {
        Singleton<cChangeParentalLockCodeDialog>.Instance.Close();
    }

    public void OkTapped()
    {
        Singleton<cChangeParentalLockCodeDialog>.Instance.ChangePasscode();
    }
}
