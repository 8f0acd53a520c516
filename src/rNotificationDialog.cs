/*
 * Holds the three labels that cNotificationDialog.Show fills.
 */
using UnityEngine;

public class rNotificationDialog : MonoBehaviour {
    public UILabel title;
    public UILabel message;
    public UILabel btnText;
}
