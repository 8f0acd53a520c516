using UnityEngine;

/// <summary>
/// The reference holder for the HelpScreen.
/// </summary>
public class rHelpScreen : MonoBehaviour
{
    /// <summary>
    /// Corner anchors assigned in the prefab of the help screen.
    /// </summary>
    public Transform topLeft;
    public Transform topRight;
    public Transform botLeft;

    public rHelpScreen() { }
}
