/*
 * Forwards the enter-lock dialog's close and OK taps to cEnterParentalLockCodeDialog; OK asks it
 * to validate the passcode.
 */
using UnityEngine;

/// <summary>
/// Event class for EnterParentalLockCodeDialog
/// </summary>
public class eEnterParentalLockCodeDialog : MonoBehaviour
{
    public void CloseTapped()
    {
        Singleton<cEnterParentalLockCodeDialog>.Instance.Close();
    }

    public void OkTapped()
    {
        Singleton<cEnterParentalLockCodeDialog>.Instance.ValidatePasscode();
    }
}
