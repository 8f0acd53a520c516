/*
 * Holds the widgets of the sell/buy dialog prefab, which cSellBuyDlg finds through GetComponent
 * when it opens a dialog.
 */
using UnityEngine;

public class rSellBuyDlg : MonoBehaviour 
{
    /// <summary>
    /// cSellBuyDlg sets numberOfSteps from its quantity ladder and reads value back to get the
    /// chosen count.
    /// </summary>
    public UISlider slider;

    public UILabel itemName;

    /// <summary>
    /// Both buttons need a BoxCollider, because cSellBuyDlg enables and disables clicks by toggling
    /// it.
    /// </summary>
    public GameObject sellBtn;
    public GameObject buyBtn;

    public UISprite sellBtnSprite;
    public UISprite buyBtnSprite;

    public UILabel itemCount;
    public UILabel ownedLbl;

    public GameObject attackDefenceGrp;
    public UILabel attackCount;
    public UILabel defenceCount;

    /// <summary>
    /// Only one of the two currency groups is shown at a time.
    /// </summary>
    public GameObject coinsGrp;
    public UILabel coinsCost;

    public GameObject diamondsGrp;
    public UILabel diamondsCost;

    public UILabel itemQuantity;

    public UITexture itemImage;

    public UILabel attackLbl;
    public UILabel defenceLbl;
    public UILabel gemsLbl;
    public UILabel goldLbl;
    public UILabel quantityLbl;
    public UILabel sellLbl;
    public UILabel buyLbl;
}
