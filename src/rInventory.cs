/*
 * Holds the inventory screen's widget references, assigned on the prefab; cInventoryView reads
 * them through cInventory's inventoryRefs to fill grids, set labels and switch between the regular
 * and spy layouts.
 */
using UnityEngine;

public class rInventory : MonoBehaviour
{
	// Inventory
	public UIPanel inventoryScrollPanel = null;
    public UIGrid  inventoryUpperGrid = null;
	public UIGrid  inventoryLowerGrid = null;
	
	// Crates
	public UIPanel storageScrollPanel = null;
	public UIGrid  storageUpperGrid = null;
	public UIGrid  storageLowerGrid = null;
	
	// Buttons
	public UIButton inventoryTab = null;
	public UIButton storageTab = null;
	/// <summary>
	/// Empty-state message, shown until a loader places a cell.
	/// </summary>
	public GameObject noItems = null;
	public UILabel titleLbl = null;
	public UILabel inventoryTabLbl = null;
	public UILabel storageTabLbl = null;
	public GameObject bottomDescGrp = null;
	public UILabel bottomTextLbl = null;
	public UILabel noItemsLbl = null;
	public UILabel coinsLbl = null;
	public UILabel diamondsLbl = null;
	public GameObject currency = null;
	public GameObject bg = null;
	public GameObject titleSpy = null;
	public GameObject closeBtnSpy = null;
	public GameObject title = null;
	public GameObject closeBtn = null;
}
