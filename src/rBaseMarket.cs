/*
 * Holds the widgets of the base market dialog: four tab buttons and their labels, the currency and
 * stat labels, and two scroll areas.
 */
using UnityEngine;

public class rBaseMarket : MonoBehaviour 
{
    public UIButton baseBuildingTab;
    public UIButton baseDefenceTab;
    public UIButton baseDecoreTab;
    public UIButton baseFloorsTab;

    public UILabel baseBuildingTabLabel;
    public UILabel baseDefenceTabLabel;
    public UILabel baseDecoreTabLabel;
    public UILabel baseFloorsTabLabel;

    public UILabel coinsLabel;
    public UILabel diamondsLabel;
    public UILabel armyLabel;
    public UILabel defenseLabel;
    public UILabel attackLabel;

    /// <summary>
    /// The main item list fills this single grid.
    /// </summary>
    public GameObject itemsListScroll;
    public Transform grid;

    /// <summary>
    /// Decors and floors have their own scroll area, which lays items out across two grids.
    /// </summary>
    public GameObject decoreFloorScroll;
    public Transform decoreFloorGrid1;
    public Transform decoreFloorGrid2;
    public UIDragScrollView scrollCollider;
}
