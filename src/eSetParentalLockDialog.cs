/*
 * Forwards the set-lock dialog's close and OK taps to cSetParentalLockDialog; OK sets the
 * passcode.
 */
using UnityEngine;

/// <summary>
/// Event class for SetParentalLockDialog
/// </summary>
public class eSetParentalLockDialog : MonoBehaviour
{
    public void CloseTapped()
    {
        Singleton<cSetParentalLockDialog>.Instance.Close();
    }

    public void OkTapped()
    {
        Singleton<cSetParentalLockDialog>.Instance.SetPassCode();
    }
}
