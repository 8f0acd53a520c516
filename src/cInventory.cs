/*
 * Holds the client-side inventory and controls the inventory window's tabs. The inventory is a
 * two-level dictionary keyed by item id string, then by instance id string, with mIsoObjectExt
 * values. Open and Close toggle cIso's UI flag and the view. Adding, selling and restoring items
 * keep this dictionary, cIso's current player inventory and PlayerData.ItemCounterDic in step.
 * InitIventoryObjectsArray must run before any lookup, because lookups use the dictionary without
 * a null check.
 */
using UnityEngine;
using System.Collections.Generic;

public class cInventory : Singleton<cInventory>
{
    /// <summary>
    /// currentTab is None, the enum's first value, until Open sets it. LoadInventory and
    /// LoadStorage return early when asked for the tab that is already current.
    /// </summary>
    public enum CurrentTab{
        None,
        inventory,
        storage
    }
	public CurrentTab	currentTab;
	
	// For data: 
	public Dictionary<string,object> inventoryObjectsDictionary { get; set; }

	public bool	isOpen;

	public rInventory inventoryRefs; 
	
	/// <summary>
	/// Sprite names that SelectTab assigns to the tab buttons' normalSprite: the active tab gets
	/// selectedTabName and the other tab gets normalTabName.
	/// </summary>
	string selectedTabName = "selectedTab";
	string normalTabName = "normalTab";

	protected cInventory() {
	}
	
	public void InitIventoryObjectsArray ()
	{
		inventoryObjectsDictionary = new Dictionary<string, object>();
	}
	/// <summary>
	/// Leaves the dictionary null, so every lookup, add or remove throws NullReferenceException
	/// until InitIventoryObjectsArray runs again.
	/// </summary>
	public void ClearIventoryObjectsArray ()
	{
		if(inventoryObjectsDictionary != null)
		{
			inventoryObjectsDictionary.Clear();
			inventoryObjectsDictionary = null;
		}
	}
	public void Open () 
	{
		Singleton<cIso>.Instance.isUIOpen = true;
		Singleton<cHUD>.Instance.DisableHud(false);
				
		// Open always lands on the inventory tab without calling SelectTab, so a LoadInventory
		// call right after it returns at once.
		currentTab = CurrentTab.inventory;
		
		isOpen = true;
		Singleton<cInventoryView>.Instance.Open();
	}

	public void LoadInventory () 
	{
		if(currentTab == CurrentTab.inventory) return;
		
		// The old tab's view is closed before currentTab changes. SelectTab then restyles the
		// buttons from the new value before the content loads.
		Singleton<cInventoryView>.Instance.CloseTab();
		
		currentTab = CurrentTab.inventory;		
		SelectTab();
		
		Singleton<cInventoryView>.Instance.LoadInventory();
	}
	
	public void LoadStorage () 
	{
		if(currentTab == CurrentTab.storage) return;
		// The loader is shown only on the storage path, and nothing in this method hides it.
		Singleton<SNSLoader>.Instance.Show();

		Singleton<cInventoryView>.Instance.CloseTab();
		
		currentTab = CurrentTab.storage;
		
		SelectTab();
		
		Singleton<cInventoryView>.Instance.LoadStorage();
	}
	
	public void ReloadInventory () 
	{
		Singleton<cInventoryView>.Instance.ReloadInventory();
	}
	
 	/// <summary>
 	/// Finds the instance by item id and instance id and opens the sell dialog with SellItem as its
 	/// callback. A missing instance reaches the dialog as null.
 	/// </summary>
 	public void SellItemClicked (int itemId, int itemType, string instanceId) 
	{
		mIsoObjectExt item = null;
		if(itemType == 6)
		{
			item = GetItemFromInventoryObjectsDict(itemId, instanceId);					
		}
		else
		{
			item = GetItemFromInventoryObjectsDict(itemId, instanceId);			
		}
		Singleton<cSellBuyDlg>.Instance.ShowInventorySellDialog(item, SellItem);
	}
 	public void SellItem (mIsoObjectExt item, int itemCount) 
	{
		Singleton<cInventoryServer>.Instance.SellItem(item, itemCount);
	}
	/// <summary>
	/// Closes the inventory before cIso is put into restore mode and the object is placed back into
	/// the iso world.
	/// </summary>
	public void RestoreItem (int itemId, string InstanceId)
	{
		mIsoObjectExt item = GetItemFromInventoryObjectsDict(itemId, InstanceId);
		Singleton<cInventory>.Instance.Close();

		Singleton<cIso>.Instance.SetRestoringItemStatus(true);
		
		Singleton<cIso>.Instance.addIsoObject(item);
	}
	public void Close () {
		Singleton<cIso>.Instance.isUIOpen = false;
		isOpen = false;		
				
		Singleton<cInventoryView>.Instance.Close();
		
		// Memory is freed after the view has closed.
		GenericHelper.FreeMemory();
	}
	
	
	// Item Methods
	public void AddItemToInventory (mIsoObjectExt item) 
	{
		if(item == null)
		{
			return;
		}
		// A stackable item keeps a single entry per instance and takes the incoming OwnedCount.
		// Any other item is always added, and Dictionary.Add throws ArgumentException if that
		// instance id is already present.
		if(GenericHelper.IsStackableobject(item))
		{
			mIsoObjectExt invItem = GetItemFromInventoryObjectsDict(item.ItemID, item.InstanceId);
			if(invItem != null)
			{
				invItem.OwnedCount = item.OwnedCount;
			}
			else
			{
				AddItemToInventoryObjectsDict(item);
			}
			
		}
		else
		{
			AddItemToInventoryObjectsDict(item);
		}
		
		Singleton<cIso>.Instance.addToCurrentPlayerInventory(item);
		
		// The counter is updated by kind: a stackable item passes OwnedCount to Create, type 20
		// passes OwnedCount to Increment, and any other item increments by 1 for each added
		// instance.
		if(GenericHelper.IsStackableobject(item))
		{				
			Singleton<cData>.Instance.PlayerData.ItemCounterDic.Create(item.ItemID, item.OwnedCount);			
		}
		else if(item.ItemType == 20)
		{
			Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment(item.ItemID, item.OwnedCount);
		}
		else
		{
			Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment(item.ItemID, 1);
		}
	}
	
	public void SellComplete (mIsoObjectExt obj, Dictionary<string,object> responseDict, bool reloadInventory = false) 
	{
		// i67 carries the owned count left after the sale. ItemCounterDic is refreshed with it
		// before the dictionary is changed.
		obj.OwnedCount = 			GenericHelper.GetInt ("i67", responseDict);			
		Singleton<cData>.Instance.PlayerData.ItemCounterDic.Create(obj.ItemID, obj.OwnedCount);
		
		// At zero or below, the instance is removed from both this dictionary and
		// CurrentPlayerInventory. Otherwise UpdateInventoryItemCount copies the new count in.
		if(obj.OwnedCount <= 0)
		{
			RemoveItemFromInventoryObjectsDict(obj);
		}
		else
		{
			UpdateInventoryItemCount(obj);
		}
		
		Dictionary<string, object>playerDict	= GenericHelper.GetDictionary("i66", responseDict);		
		Singleton<cData>.Instance.UpdateUserData(playerDict, true);
		
		// cInventoryServer's reply passes true, so the open view is rebuilt with the new counts.
		if(reloadInventory)
		{
			Singleton<cInventory>.Instance.ReloadInventory();		
		}
	}
	// Item Profile Management Methods
	
	public void AddItemToInventoryObjectsDict (mIsoObjectExt item) 
	{
		// The inner dictionary is created with the item's first instance. A repeated instance id
		// makes Add throw.
		if(inventoryObjectsDictionary.ContainsKey(item.ItemID.ToString()))
		{
			Dictionary<string, object> itemsDict = GenericHelper.GetDictionary(item.ItemID.ToString(), inventoryObjectsDictionary);
			itemsDict.Add(item.InstanceId.ToString(), item);			
		}
		else
		{
			Dictionary<string, object> itemsDict = new Dictionary<string, object>();
			itemsDict.Add(item.InstanceId.ToString(), item);
			inventoryObjectsDictionary.Add(item.ItemID.ToString(), itemsDict);
		}		
	}
	public void RemoveItemFromInventoryObjectsDict (mIsoObjectExt item) 
	{
		// The item-id entry is dropped once its last instance is removed. CurrentPlayerInventory
		// is cleaned even when the item was never in this dictionary.
		if(inventoryObjectsDictionary.ContainsKey(item.ItemID.ToString()))
		{
			Dictionary<string, object> itemsDict = GenericHelper.GetDictionary(item.ItemID.ToString(), inventoryObjectsDictionary);
			
			if(itemsDict.ContainsKey(item.InstanceId.ToString()))
			{
				itemsDict.Remove(item.InstanceId.ToString());
			}
			if(itemsDict.Count == 0)
			{
				inventoryObjectsDictionary.Remove(item.ItemID.ToString());
			}			
		}	
		
		if(Singleton<cData>.Instance.GameData.CurrentPlayerInventory.ContainsKey(item.InstanceId))
		{
			Singleton<cData>.Instance.GameData.CurrentPlayerInventory.Remove(item.InstanceId);
		}
	}
	public mIsoObjectExt GetItemFromInventoryObjectsDict (int itemId, string instanceId)
	{
		// Returns null when either the item id or the instance id is missing.
		if(inventoryObjectsDictionary.ContainsKey(itemId.ToString()))
		{
			Dictionary<string, object> itemsDict = GenericHelper.GetDictionary(itemId.ToString(), inventoryObjectsDictionary);
			if(itemsDict != null && itemsDict.ContainsKey(instanceId))
				return (mIsoObjectExt)GenericHelper.GetObject(instanceId, itemsDict);
			else
				return null;
		}
		else
		{
			return null;
		}
	}
	
    public mIsoObjectExt GetNonIsoItemFromInventoryObjectsDict(int itemId, string instanceId)
    {
        // A null or unknown instance id falls back to the first instance in enumeration order. For
        // example, item 12 with instances a and b and a null instanceId returns a's object when a
        // enumerates first. An empty inner dictionary returns null.
        if (inventoryObjectsDictionary.ContainsKey(itemId.ToString()))
        {
            Dictionary<string, object> itemsDict = GenericHelper.GetDictionary(itemId.ToString(), inventoryObjectsDictionary);
            if (itemsDict != null && instanceId != null && itemsDict.ContainsKey(instanceId))
                return (mIsoObjectExt)GenericHelper.GetObject(instanceId, itemsDict);
            else
            {
                if (itemsDict.Count > 0)
                {
                    Dictionary<string, object>.Enumerator e = itemsDict.GetEnumerator();
                    e.MoveNext();
                    return (mIsoObjectExt)e.Current.Value;
                }
                else
                {
                    return null;
                }
            }
        }
        else
        {
            return null;
        }
    }

	
	public bool ContainsObject(int itemId, string instanceId)
	{
		// True only when that exact instance of the item is held.
		if(inventoryObjectsDictionary.ContainsKey(itemId.ToString()))
		{
			Dictionary<string, object> itemsDict = GenericHelper.GetDictionary(itemId.ToString(), inventoryObjectsDictionary);
			if(itemsDict != null)
			{
				return itemsDict.ContainsKey(instanceId);
			}
		}
		return false;
	}
	
	public mIsoObjectExt GetStoredObject(int itemId, string instanceId)
	{
		
		// Returns the first instance of the item, in enumeration order, that has IsStored set and
		// is not the given instance. Returns null when none qualifies.
		if(inventoryObjectsDictionary.ContainsKey(itemId.ToString()))
		{
			Dictionary<string, object> itemsDict = GenericHelper.GetDictionary(itemId.ToString(), inventoryObjectsDictionary);
			if(itemsDict != null)
			{
				foreach(KeyValuePair<string, object> kvp in itemsDict)
				{
					mIsoObjectExt obj = kvp.Value as mIsoObjectExt;
					if(!obj.InstanceId.Equals(instanceId) && obj.IsStored)
					{					
						return obj;
					}
				}
			}
		}
		return null;
	}

	public int GetInventorytemCount (int itemId, int itemType, string instanceId=null) 
	{
		// counters from PlayerData
		// if stackable or no instances read from Inventory Profile dictionary
		// if not stackable read counter
		if(inventoryObjectsDictionary.ContainsKey(itemId.ToString()))
		{
			// For types 20, 7 and 6, the count is the OwnedCount of the matching instance, or of
			// the first instance when instanceId is null. An instanceId with no match falls
			// through to ItemCounterDic below.
			if(itemType == 20 ||
               itemType == 7 ||
               itemType == 6)
			{
				Dictionary<string, object> itemsDict = GenericHelper.GetDictionary(itemId.ToString(), inventoryObjectsDictionary);				
				foreach(KeyValuePair<string, object> kvp in itemsDict)
				{
					mIsoObjectExt obj = kvp.Value as mIsoObjectExt;
					if(instanceId != null)
					{
						if(obj.InstanceId.Equals(instanceId))
						{
							return obj.OwnedCount;
						}
					}
					else
					{
						return obj.OwnedCount;
					}
				}
			}
			else
			{
				// Other types count one per instance; for example, three copies of an item give 3.
				return GenericHelper.GetDictionary(itemId.ToString(), inventoryObjectsDictionary).Count;
			}
		}
		// Items that are absent from the dictionary use the PlayerData counter.
		return Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(itemId);
	}
	
	public void UpdateInventoryItemCount (mIsoObjectExt item) 
	{
		if(inventoryObjectsDictionary.ContainsKey(item.ItemID.ToString()))
		{
			Dictionary<string, object> itemsDict = GenericHelper.GetDictionary(item.ItemID.ToString(), inventoryObjectsDictionary);
			// Besides copying the new count onto the matching instance, this loop removes every
			// instance of the item whose OwnedCount is zero or below. An emptied inner dictionary
			// is kept.
			if(itemsDict != null && itemsDict.Count > 0)
			{
				foreach(KeyValuePair<string, object> kvp in new List<KeyValuePair<string, object>>(itemsDict))
				{
					mIsoObjectExt obj = kvp.Value as mIsoObjectExt;
					if(obj.InstanceId.Equals(item.InstanceId))
					{
						obj.OwnedCount = item.OwnedCount;
					}
					
					if(obj.OwnedCount <= 0)
					{
						itemsDict.Remove(kvp.Key);
						// The loop runs over a copy, so removing from itemsDict does not
						// invalidate the enumerator.
					}
				}
			}
		}
		// cIso is updated even when the item id was not found here.
		Singleton<cIso>.Instance.addToCurrentPlayerInventory(item);
	}
	
	public void SelectTab ()
	{
		// A None tab leaves the sprites and text colours unchanged.
		if(currentTab == CurrentTab.inventory)
		{
			inventoryRefs.inventoryTab.normalSprite = selectedTabName;
			inventoryRefs.storageTab.normalSprite	= normalTabName;
			
			GenericHelper.SetSelectedTabTextColor(inventoryRefs.inventoryTabLbl);
			GenericHelper.SetUnselectedTabTextColor(inventoryRefs.storageTabLbl);
		}
		else if(currentTab == CurrentTab.storage)
		{
			inventoryRefs.storageTab.normalSprite	= selectedTabName;
			inventoryRefs.inventoryTab.normalSprite	= normalTabName;
			
			GenericHelper.SetSelectedTabTextColor(inventoryRefs.storageTabLbl);
			GenericHelper.SetUnselectedTabTextColor(inventoryRefs.inventoryTabLbl);
		}
	}
	
	public void RefreshLabels()
	{
		Singleton<cInventoryView>.Instance.RefreshLabels();
	}
}
