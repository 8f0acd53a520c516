/*
 * Holds the menu's NGUI grid, scroll view, labels and arrow buttons, which the controller and view
 * reach through CachedReferenceFile.
 */
using UnityEngine;
using GameDataEditor;
using DebugUtility = ForgeUtility.CsDebug.DebugUtility;

public class rHallOfLegends : MonoBehaviour
{
    public UIGrid grid; 
    public UIScrollView scrollView; 
    public UILabel dialogTitle; 
    public UILabel menuTitle;
    public GameObject leftButton; 
    public GameObject rightButton; 
    public UILabel noAlliancesFoundLbl;
    
}
