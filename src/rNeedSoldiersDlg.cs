/*
 * Holds the need-soldiers dialog's title, body text and button labels.
 */
using UnityEngine;

public class rNeedSoldiersDlg : MonoBehaviour 
{
    public UILabel titleLabel=null;
    public UILabel textLabel=null;
    public UILabel buttonTextLabel=null;
}
