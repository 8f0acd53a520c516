/*
 * Holds the widgets of the main market menu: the blocker, the four sub-menu roots, the title and
 * option labels, and a tutorial blocker.
 */
using UnityEngine;

public class rMainMarket : MonoBehaviour 
{
    /// <summary>
    /// eMarketClick turns this blocker off before opening the altar panel.
    /// </summary>
    public GameObject blocker;

    public GameObject marketMenu;
    public GameObject baseMenu;
    public GameObject expansionMenu;
    public GameObject armyMenu;

    public UILabel marketMainDlgTitle;
    public UILabel marketMainDlgAltarLabel;
    public UILabel marketMainDlgArmyLabel;
    public UILabel marketMainDlgBaseLabel;
    public UILabel marketMainDlgDiamondsLabel;
    public UILabel marketMainDlgBoostsLabel;
    public UILabel marketMainDlgVIPLabel;

    public GameObject tutorialBlocker;
}
