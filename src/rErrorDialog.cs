/*
 * Holds references to the error dialog's labels, button and error code label.
 */
using UnityEngine;

public class rErrorDialog : MonoBehaviour
{
    public UILabel title;
    public UILabel text;
    public GameObject button;
    public UILabel buttonText;
    public UILabel errorCode;
}
