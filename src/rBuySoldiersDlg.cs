/*
 * Holds the buy-soldiers dialog's slider and its title, count, cost, quantity and button labels,
 * with no logic.
 */
using UnityEngine;

public class rBuySoldiersDlg : MonoBehaviour
{
    public UISlider slider = null;
    public UILabel title = null;
    public UILabel itemCount = null;
    public UILabel coinsCost = null;
    public UILabel itemQuantity = null;
    public UILabel goldLbl = null;
    public UILabel quantityLbl = null;
    public UILabel buyLbl = null;
}
