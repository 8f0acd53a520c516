using UnityEngine;

/// <summary>
/// The event class for the HelpScreen.
/// </summary>
public class eHelpScreen : MonoBehaviour
{
    /// <summary>
    /// Passes the close button event on to the help screen controller.
    /// </summary>
    public void CloseButtonTapped()
    {
        Singleton<cHelpScreen>.Instance.Close();
    }
}
