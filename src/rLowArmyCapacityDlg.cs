/*
 * Holds the low-army-capacity dialog's title, description, count and ok-button labels.
 */
using UnityEngine;

public class rLowArmyCapacityDlg : MonoBehaviour
{
    public UILabel titleLbl = null;
    public UILabel descriptionLbl = null;
    public UILabel countLbl = null;
    public UILabel okBtnLbl = null;
}
