/*
 * Handles a click on an item cell, using the rInventoryItem on the same object, which is read once
 * in Start.
 */
using UnityEngine;

public class eInventoryItem : MonoBehaviour 
{
	rInventoryItem itemRefs = null;
	
	// Use this for initialization
	public void Start () 
	{
		itemRefs = gameObject.GetComponent<rInventoryItem>();
	}

	/// <summary>
	/// Spy mode only opens the item's info; otherwise isStored chooses between restoring a stored
	/// item and selling an inventory item.
	/// </summary>
	public void OnClick()
	{
		if(Singleton<cData>.Instance.GameData.IsSpyMode)
		{
			Singleton<cCrateItemInfo>.Instance.Open(Singleton<cInventory>.Instance.GetItemFromInventoryObjectsDict(itemRefs.itemId, itemRefs.instanceId));
			return;
		}
		if(itemRefs.isStored)
		{
			Singleton<cInventory>.Instance.RestoreItem(itemRefs.itemId, itemRefs.instanceId);
		}
		else
		{
			Singleton<cInventory>.Instance.SellItemClicked(itemRefs.itemId, itemRefs.itemType, itemRefs.instanceId);
		}
	}
}
