/*
 * Holds the army market's NGUI references: four tab buttons with their labels, currency and stat
 * labels, an item grid and scroll view, and the soldiers detail view's texture and labels. It
 * contains no logic.
 */
using UnityEngine;

public class rArmyMarket : MonoBehaviour
{
    public UIButton soldiersTab = null;
    public UIButton weaponsTab = null;
    public UIButton armoursTab = null;
    public UIButton vehiclesTab = null;
	
	public UILabel soldiersTabLabel = null;
	public UILabel weaponsTabLabel = null;
	public UILabel armoursTabLabel = null;
	public UILabel vehiclesTabLabel = null;

    public UILabel coinsLabel = null;
    public UILabel diamondsLabel = null;
    public UILabel armyLabel = null;
    public UILabel defenseLabel = null;
    public UILabel attackLabel = null;
    public UIGrid grid = null;
    public UIScrollView itemsList = null;

    /// <summary>
    /// This class never sizes or fills the array; its contents come from wherever they are
    /// assigned.
    /// </summary>
    public GameObject[] armies = null;
    public GameObject SoldiersView = null;

    public UITexture soldiersImage = null;
    public UILabel soldierLbl = null;
    public UILabel SoldiersPriceLbl = null;
    public UILabel ownedSoldiersTextLbl = null;
    public UILabel ownedSoldiersCountLbl = null;
    public UILabel descriptionLbl = null;
    public UILabel armySizeTextLbl = null;
    public UILabel armySizeCountLbl = null;
    public UILabel soldierRequiresLbl = null;
	
	public UILabel floatingArmyCount = null;

    /// <summary>
    /// A protected constructor blocks outside code from creating the class with new.
    /// </summary>
    protected rArmyMarket()
    {
    }
}
