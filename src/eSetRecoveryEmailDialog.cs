using UnityEngine;

/// <summary>
/// Event handler for onclick events for the SetRecoveryEmailDialog.
/// </summary>
public class eSetRecoveryEmailDialog : MonoBehaviour
{
    public void CloseTapped()
    {
        Singleton<cSetRecoveryEmailDialog>.Instance.Close();
    }

    /// <summary>
    /// OK starts validation, then the server request.
    /// </summary>
    public void OkTapped()
    {
        Singleton<cSetRecoveryEmailDialog>.Instance.SetEmail();
    }
}
