/*
 * Holds the widgets of the expansion market dialog: three tab buttons and their labels, the
 * currency and army labels, and the grid and scroll panel for the items.
 */
using UnityEngine;

public class rExpansionMarket : MonoBehaviour 
{
    public UIButton boostsTab;
    public UIButton expansionTab;
    public UIButton specialsTab;

    public UILabel boostsTabLabel;
    public UILabel expansionTabLabel;
    public UILabel specialsTabLabel;
   
    public UILabel coinsLabel;
    public UILabel diamondsLabel;
    public UILabel armyLabel;

    public UIGrid grid;
    public UIPanel scroll;
}
