/*
 * Holds references to the crash dialog's labels and panel, assigned on the component.
 */
using UnityEngine;

public class rCrashDialog : MonoBehaviour
{
    public UILabel title;
    public UILabel text;
    public UILabel okButtonText;
    public UILabel reportButtonText;

    public UIPanel dialogPanel;
}
