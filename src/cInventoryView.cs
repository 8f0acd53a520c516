/*
 * Builds and tears down the inventory screen: Open loads the screen prefab and stores its
 * rInventory references on the cInventory singleton, and every other method here reads its widgets
 * through that stored reference. Two coroutines fill the screen. The inventory tab lists weapons
 * in the upper grid and armor in the lower grid, and the storage tab lists stored items of other
 * types, alternating between its two grids. Each loader shows the loader overlay, waits one frame,
 * builds cells by cloning, then hides the overlay. CloseTab destroys the cells of all four grids,
 * and ReloadInventory chains CloseTab, RefreshLabels and LoadInventory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cInventoryView : Singleton<cInventoryView>
{
	protected cInventoryView() {}

	/// <summary>
	/// The cell created most recently; each new cell is cloned from it, and it is cleared to null
	/// at the end of each loader so the next load starts again from the Resources prefab rather
	/// than from a cell that CloseTab may destroy.
	/// </summary>
	GameObject inventoryCell;
	/// <summary>
	/// Image scale of a cell built from the prefab, captured before any fitting, so fitted scales
	/// are not compounded when a later cell clones one that was already fitted.
	/// </summary>
	Vector3 baseImageScale = Vector3.one;
	/// <summary>
	/// Size of the box each item image is fitted into; it is passed to GenericHelper.GetImageScale
	/// together with the image's width and height.
	/// </summary>
	float boxX = 110, boxY = 100;
	/// <summary>
	/// Horizontal spacing between cells in a grid; each loader sets it before placing cells, 190
	/// for the inventory tab and 160 for storage.
	/// </summary>
	float cellWidth = 160;

	/// <summary>
	/// Must run before the other methods, since they all read widgets through cInventory's
	/// inventoryRefs, which is set here.
	/// </summary>
	public void Open()
	{
		Singleton<SNSLoader>.Instance.Show();

		GameObject inventory = Instantiate( Resources.Load("inventory") ) as GameObject;

		Singleton<cInventory>.Instance.inventoryRefs = inventory.GetComponent< rInventory >();

		// Registers the screen on the view stack with cInventory.Close as its close callback.
		Singleton<cViewStack>.Instance.PushView(inventory, Singleton<cInventory>.Instance.Close );

		inventory.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;

		Singleton<cInventory>.Instance.SelectTab();

		// Assigning transform.parent keeps the world position, so the local position and scale are
		// reset afterwards to place the screen at the camera's origin at unit scale.
		inventory.transform.localPosition = Vector3.zero;
		inventory.transform.localScale = Vector3.one;

		Singleton<cInventory>.Instance.inventoryRefs.diamondsLbl.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
		Singleton<cInventory>.Instance.inventoryRefs.coinsLbl.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();

		Singleton<cLocale>.Instance.SetLabelString("KEY_INVENTORY", Singleton<cInventory>.Instance.inventoryRefs.titleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_STORAGE", Singleton<cInventory>.Instance.inventoryRefs.storageTabLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_INVENTORY", Singleton<cInventory>.Instance.inventoryRefs.inventoryTabLbl);

		// In spy mode the layout is swapped, but the inventory tab is still loaded below either
		// way.
		if(Singleton<cData>.Instance.GameData.IsSpyMode)
		{
			ViewForSpy();
		}

		LoadInventory();
	}

	/// <summary>
	/// Hides both tabs, the currency, bottom description, background, regular title and close
	/// button, and shows the spy title and close button, leaving the item grids as the usable part.
	/// </summary>
	private void ViewForSpy()
	{
		NGUITools.SetActive( Singleton<cInventory>.Instance.inventoryRefs.storageTab.gameObject, false);
		NGUITools.SetActive( Singleton<cInventory>.Instance.inventoryRefs.inventoryTab.gameObject, false);
		
		NGUITools.SetActive( Singleton<cInventory>.Instance.inventoryRefs.currency, false);
		NGUITools.SetActive( Singleton<cInventory>.Instance.inventoryRefs.bottomDescGrp, false);
		NGUITools.SetActive( Singleton<cInventory>.Instance.inventoryRefs.bg, false);
		NGUITools.SetActive( Singleton<cInventory>.Instance.inventoryRefs.closeBtn, false);
		NGUITools.SetActive( Singleton<cInventory>.Instance.inventoryRefs.title, false);
		
		NGUITools.SetActive( Singleton<cInventory>.Instance.inventoryRefs.closeBtnSpy, true);
		NGUITools.SetActive( Singleton<cInventory>.Instance.inventoryRefs.titleSpy, true);
	}

	/// <summary>
	/// Starts the inventory tab build as a coroutine; the overlay shown here is hidden only when
	/// the coroutine finishes.
	/// </summary>
	public void LoadInventory()
	{
		Singleton<SNSLoader>.Instance.Show();
		StartCoroutine(LoadInventoryNextFrame() );
	}
	
	public IEnumerator LoadInventoryNextFrame()
	{
		yield return null; // This is to ensure that the loader is rendered first.
		cellWidth = 190f;
		// The empty-state message and bottom description start visible and are hidden as soon as
		// one weapon or armor cell is placed, so they stay up only when there are none.
		NGUITools.SetActive(Singleton<cInventory>.Instance.inventoryRefs.noItems, true);
		NGUITools.SetActive(Singleton<cInventory>.Instance.inventoryRefs.bottomDescGrp, true);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NO_INVENTORY_ITEMS", Singleton<cInventory>.Instance.inventoryRefs.noItemsLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_INVENTORY_BOTTOM_DESC", Singleton<cInventory>.Instance.inventoryRefs.bottomTextLbl);
		
		float posXUpperGrid = 0, posXLowerGrid = 0;
		int counter = 0;
		List<mIsoObjectExt> myList = new List<mIsoObjectExt>();
		List<mIsoObjectExt> armourList = new List<mIsoObjectExt>();
		// Each value is a nested dictionary whose values are mIsoObjectExt items; only weapon and
		// armor types are collected here, and other types are left to the storage tab.
		foreach(KeyValuePair<string, object> objDict in Singleton<cInventory>.Instance.inventoryObjectsDictionary )
		{
			Dictionary<string, object>.Enumerator dictEnum = ((Dictionary<string, object>)objDict.Value).GetEnumerator();
			
			while (dictEnum.MoveNext())
			{
				mIsoObjectExt item = (mIsoObjectExt)dictEnum.Current.Value;
				if(item.ItemType == (int) cCatalog.CatalogType.BARRICADE_WEAPON)
				{
					myList.Add(item);
				}
				else if(item.ItemType == (int) cCatalog.CatalogType.BARRICADE_ARMOR)
				{
					armourList.Add(item);
				}
			}
		}
		
		// Weapons are ordered by Attack and armor by Defense, both highest first, and armor is
		// appended after the weapons so one pass places both; for example, attacks 5, 9, 7 are
		// placed as 9, 7, 5.
		myList.Sort((mIsoObjectExt a, mIsoObjectExt b) => b.Attack.CompareTo(a.Attack));
		armourList.Sort((mIsoObjectExt a, mIsoObjectExt b) => b.Defense.CompareTo(a.Defense));
		myList.AddRange(armourList);
		
		foreach( var item in myList)
		{
			rInventoryItem itemRef = null;
			// The first eight cells (counter 0 to 7) are built in one frame; from the ninth on,
			// the loop waits a frame before each cell, so twelve items take the first frame plus
			// four more.
			if(counter >= 8)
			{
				yield return null;
			}
			// Weapons go to the upper grid; posXUpperGrid steps by cellWidth, so the first three
			// weapons sit at x 0, 190 and 380.
			if(item.ItemType == (int) cCatalog.CatalogType.BARRICADE_WEAPON)
			{
				NGUITools.SetActive(Singleton<cInventory>.Instance.inventoryRefs.noItems, false);
				NGUITools.SetActive(Singleton<cInventory>.Instance.inventoryRefs.bottomDescGrp, false);
				// The first cell comes from the Resources prefab and its untouched image scale is
				// recorded; later cells clone the previous cell and are reparented and
				// repositioned.
				if(inventoryCell == null)
				{
					inventoryCell = Instantiate(Resources.Load("inventoryItem")) as GameObject;
					itemRef = inventoryCell.GetComponent<rInventoryItem>();
					inventoryCell.transform.parent = Singleton<cInventory>.Instance.inventoryRefs.inventoryUpperGrid.transform;
					inventoryCell.transform.localScale = Vector3.one;
					inventoryCell.transform.localPosition = new Vector3(posXUpperGrid, 0, 0);
					baseImageScale = itemRef.image.transform.localScale;
				}
				else
				{
					inventoryCell = (GameObject)Instantiate(inventoryCell);
					inventoryCell.name = "item";
					itemRef = inventoryCell.GetComponent<rInventoryItem>();
					inventoryCell.transform.parent = Singleton<cInventory>.Instance.inventoryRefs.inventoryUpperGrid.transform;
					inventoryCell.transform.localScale = Vector3.one;
					inventoryCell.transform.localPosition = new Vector3(posXUpperGrid, 0, 0);
				}
				
				posXUpperGrid += cellWidth;
				// The count shown comes from cInventory for this item's ID, type and instance, not
				// from a field of the item object.
				itemRef.itemCount.text = Singleton<cInventory>.Instance.GetInventorytemCount(item.ItemID, item.ItemType, item.InstanceId).ToString();
				itemRef.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
				itemRef.itemId = item.ItemID;
				itemRef.instanceId = item.InstanceId;
				itemRef.itemType = item.ItemType;
				itemRef.attackCount.text = item.Attack.ToString();
				itemRef.defenceCount.text = item.Defense.ToString();
				// Marks the cell as not stored, which eInventoryItem uses to route a click to
				// selling instead of restoring.
				itemRef.isStored = false;
				
				itemRef.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRef.image);
				// The scale is taken from the prefab cell's image, not from the scale the
				// cloned cell already had.
				itemRef.image.transform.localScale = baseImageScale * GenericHelper.GetImageScale(boxX,boxY, itemRef.image.width, itemRef.image.height, true);
			}
			else if(item.ItemType == (int) cCatalog.CatalogType.BARRICADE_ARMOR)
			{
				// Armor goes to the lower grid with its own x counter, so the weapon row and the
				// armor row both start at x 0.
				NGUITools.SetActive(Singleton<cInventory>.Instance.inventoryRefs.noItems, false);
				NGUITools.SetActive(Singleton<cInventory>.Instance.inventoryRefs.bottomDescGrp, false);
				if(inventoryCell == null)
				{
					inventoryCell = Instantiate(Resources.Load("inventoryItem")) as GameObject;
					itemRef = inventoryCell.GetComponent<rInventoryItem>();
					inventoryCell.transform.parent = Singleton<cInventory>.Instance.inventoryRefs.inventoryLowerGrid.transform;
					inventoryCell.transform.localPosition = new Vector3(posXLowerGrid, 0, 0);
					inventoryCell.transform.localScale = Vector3.one;
					baseImageScale = itemRef.image.transform.localScale;
				}
				else
				{
					inventoryCell = (GameObject)Instantiate(inventoryCell);
					inventoryCell.name = "item";
					itemRef = inventoryCell.GetComponent<rInventoryItem>();
					inventoryCell.transform.parent = Singleton<cInventory>.Instance.inventoryRefs.inventoryLowerGrid.transform;
					inventoryCell.transform.localPosition = new Vector3(posXLowerGrid, 0, 0);
					inventoryCell.transform.localScale = Vector3.one;
				}

				posXLowerGrid += cellWidth;
				itemRef.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
				itemRef.itemCount.text = Singleton<cInventory>.Instance.GetInventorytemCount(item.ItemID, item.ItemType, item.InstanceId).ToString();
				itemRef.itemId = item.ItemID;
				itemRef.instanceId = item.InstanceId;
				itemRef.itemType = item.ItemType;
				itemRef.attackCount.text = item.Attack.ToString();
				itemRef.defenceCount.text = item.Defense.ToString();
				itemRef.isStored = false;
				
				itemRef.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRef.image);
				itemRef.image.transform.localScale = baseImageScale * GenericHelper.GetImageScale(boxX,boxY, itemRef.image.width, itemRef.image.height, true);
			}
			
			// Only weapons and armor are in the list, so every iteration places one cell and
			// advances the counter.
			counter++;
		}
		
		inventoryCell = null;
		
		// Hides the overlay only after the last cell has been built.
		Singleton<SNSLoader>.Instance.Hide();
	}
	
	/// <summary>
	/// Starts the storage tab build as a coroutine; as with the inventory tab, the overlay stays up
	/// until it finishes.
	/// </summary>
	public void LoadStorage()
	{
		Singleton<SNSLoader>.Instance.Show();
		StartCoroutine(LoadStorageNextFrame());
	}
	
	public IEnumerator LoadStorageNextFrame()
	{
		yield return null; // This is to ensure that the loader is rendered first.
		cellWidth = 160f;

		// Here only the empty-state message is hidden once an item is placed; the bottom
		// description stays visible even when storage has items.
		NGUITools.SetActive(Singleton<cInventory>.Instance.inventoryRefs.noItems, true);
		NGUITools.SetActive(Singleton<cInventory>.Instance.inventoryRefs.bottomDescGrp, true);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NO_STORAGE_ITEMS", Singleton<cInventory>.Instance.inventoryRefs.noItemsLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_STORAGE_BOTTOM_DESC", Singleton<cInventory>.Instance.inventoryRefs.bottomTextLbl);
		
		// Items alternate between the upper and lower grids, each with its own x counter; five
		// items are placed upper at x 0, 160, 320 and lower at x 0, 160.
		float posXUpperGrid = 0, posXLowerGrid = 0;
		bool isFirstRow = true;
		// Resets the scroll view to its start, pairing a panel x of -300 with a clip offset x of
		// 300.
		Singleton<cInventory>.Instance.inventoryRefs.storageScrollPanel.transform.localPosition = new Vector3(-300, -50, 0);
		Singleton<cInventory>.Instance.inventoryRefs.storageScrollPanel.clipOffset = new Vector2(300, 0);
		
		// Maps an item ID to the first cell built for it, so a non-spell item ID appears only once
		// however many stored instances share it; spells are never added, so each spell instance
		// gets its own cell.
		Dictionary<string, object> tempRefs = new Dictionary<string, object>();
		int counter = 0;
		foreach(KeyValuePair<string, object> objDict in Singleton<cInventory>.Instance.inventoryObjectsDictionary )
		{
			Dictionary<string, object>.Enumerator dictEnum = ((Dictionary<string, object>)objDict.Value).GetEnumerator();
			
			while (dictEnum.MoveNext())
			{
				rInventoryItem itemRef = null;
				mIsoObjectExt item = (mIsoObjectExt)dictEnum.Current.Value;
				
				// Only stored items are shown, and weapons and armor are left out because they
				// belong on the inventory tab.
				if(item.IsStored && !tempRefs.ContainsKey(item.ItemID.ToString())
				   && item.ItemType != (int) cCatalog.CatalogType.BARRICADE_WEAPON
				   && item.ItemType != (int) cCatalog.CatalogType.BARRICADE_ARMOR)
				{
					if(counter >= 8)
					{
						yield return null;
					}
					
					// isFirstRow starts true, so the first placed item always goes to the upper
					// grid and is built from the storageItem prefab.
					if(isFirstRow)
					{
						NGUITools.SetActive(Singleton<cInventory>.Instance.inventoryRefs.noItems, false);
						if(inventoryCell == null)
						{
							inventoryCell = Instantiate(Resources.Load("storageItem")) as GameObject;
							inventoryCell.name = "item";
							itemRef = inventoryCell.GetComponent<rInventoryItem>();
							inventoryCell.transform.parent = Singleton<cInventory>.Instance.inventoryRefs.storageUpperGrid.transform;
							inventoryCell.transform.localPosition = new Vector3(posXUpperGrid, 0, 0);
							inventoryCell.transform.localScale = Vector3.one;
							baseImageScale = itemRef.image.transform.localScale;
						}
						else
						{
							inventoryCell = (GameObject)Instantiate(inventoryCell);
							inventoryCell.name = "item";
							itemRef = inventoryCell.GetComponent<rInventoryItem>();
							inventoryCell.transform.parent = Singleton<cInventory>.Instance.inventoryRefs.storageUpperGrid.transform;
							inventoryCell.transform.localPosition = new Vector3(posXUpperGrid, 0, 0);
							inventoryCell.transform.localScale = Vector3.one;
						}
						
						posXUpperGrid += cellWidth;
						if(item.ItemType == (int) cCatalog.CatalogType.SPELLS)
						{
							itemRef.itemCount.text = Singleton<cInventory>.Instance.GetInventorytemCount(item.ItemID, item.ItemType, item.InstanceId).ToString();
						}
						else
						{
							itemRef.itemCount.text = Singleton<cInventory>.Instance.GetInventorytemCount(item.ItemID, item.ItemType, item.InstanceId).ToString();
						}

						itemRef.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
						itemRef.itemId = item.ItemID;
						itemRef.instanceId = item.InstanceId;
						itemRef.itemType = item.ItemType;
						// Marks the cell as stored, so a click on it restores the item rather than
						// selling it.
						itemRef.isStored = true;
						
						itemRef.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRef.image);
						itemRef.image.transform.localScale = baseImageScale * GenericHelper.GetImageScale(boxX,boxY, itemRef.image.width, itemRef.image.height, true);
						// Flipping the flag sends the next item to the lower grid.
						isFirstRow = false;
					}
					else
					{
						if(inventoryCell == null)
						{
							inventoryCell = Instantiate(Resources.Load("inventoryItem")) as GameObject;
							inventoryCell.name = "item";
							itemRef = inventoryCell.GetComponent<rInventoryItem>();
							inventoryCell.transform.parent = Singleton<cInventory>.Instance.inventoryRefs.storageLowerGrid.transform;
							inventoryCell.transform.localPosition = new Vector3(posXLowerGrid, 0, 0);
							inventoryCell.transform.localScale = Vector3.one;
						}
						else
						{
							inventoryCell = (GameObject)Instantiate(inventoryCell);
							inventoryCell.name = "item";
							itemRef = inventoryCell.GetComponent<rInventoryItem>();
							inventoryCell.transform.parent = Singleton<cInventory>.Instance.inventoryRefs.storageLowerGrid.transform;
							inventoryCell.transform.localPosition = new Vector3(posXLowerGrid, 0, 0);
							inventoryCell.transform.localScale = Vector3.one;
						}

						posXLowerGrid += cellWidth;
						itemRef.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
						if(item.ItemType == (int) cCatalog.CatalogType.SPELLS)
						{
							itemRef.itemCount.text = Singleton<cInventory>.Instance.GetInventorytemCount(item.ItemID, item.ItemType, item.InstanceId).ToString();
						}
						else
						{
							itemRef.itemCount.text = Singleton<cInventory>.Instance.GetInventorytemCount(item.ItemID, item.ItemType, item.InstanceId).ToString();
						}
						itemRef.itemId = item.ItemID;
						itemRef.instanceId = item.InstanceId;
						itemRef.itemType = item.ItemType;
						itemRef.isStored = true;
						
						itemRef.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRef.image);
						itemRef.image.transform.localScale = baseImageScale * GenericHelper.GetImageScale(boxX,boxY, itemRef.image.width, itemRef.image.height, true);
						// Flipping it back sends the next item to the upper grid.
						isFirstRow = true;
					}

					if(item.ItemType!= (int) cCatalog.CatalogType.SPELLS )
					{
						tempRefs.Add(item.ItemID.ToString(), itemRef);
					}
					counter++;
				}
			}
		}
		
		inventoryCell = null;
		
		Singleton<SNSLoader>.Instance.Hide();
	}
	
	/// <summary>
	/// Unity destroys these objects at the end of the frame, and each loader waits a frame before
	/// adding cells, so old and new cells do not share a grid when a load follows this call.
	/// </summary>
	public void CloseTab()
	{
		for (int index = Singleton<cInventory>.Instance.inventoryRefs.inventoryUpperGrid.transform.childCount-1; index >=0; index--)
		{
			Destroy(Singleton<cInventory>.Instance.inventoryRefs.inventoryUpperGrid.transform.GetChild(index).gameObject);
		}
		for (int index = Singleton<cInventory>.Instance.inventoryRefs.inventoryLowerGrid.transform.childCount-1; index >=0; index--)
		{
			Destroy(Singleton<cInventory>.Instance.inventoryRefs.inventoryLowerGrid.transform.GetChild(index).gameObject);
		}

		for (int index = Singleton<cInventory>.Instance.inventoryRefs.storageUpperGrid.transform.childCount-1; index >=0; index--)
		{
			Destroy(Singleton<cInventory>.Instance.inventoryRefs.storageUpperGrid.transform.GetChild(index).gameObject);
		}
		for (int index = Singleton<cInventory>.Instance.inventoryRefs.storageLowerGrid.transform.childCount-1; index >=0; index--)
		{
			Destroy(Singleton<cInventory>.Instance.inventoryRefs.storageLowerGrid.transform.GetChild(index).gameObject);
		}
		
		Singleton<cInventory>.Instance.currentTab = cInventory.CurrentTab.None;
	}
	
	/// <summary>
	/// Clears all grids, refreshes the gem and gold labels and rebuilds the inventory tab,
	/// whichever tab was open before.
	/// </summary>
	public void ReloadInventory()
	{
		CloseTab();
		RefreshLabels();
		LoadInventory();
	}
	
	/// <summary>
	/// Destroys the whole screen through the stored root; outside spy mode it also calls
	/// EnableHud(false) on the HUD.
	/// </summary>
	public void Close()
	{
		Singleton<cInventory>.Instance.currentTab = cInventory.CurrentTab.None;
		Destroy(Singleton<cInventory>.Instance.inventoryRefs.gameObject);

		if( !Singleton<cData>.Instance.GameData.IsSpyMode )
		{
			Singleton<cHUD>.Instance.EnableHud(false);
		}
	}
	
	/// <summary>
	/// Copies Gems into the diamonds label and Gold into the coins label.
	/// </summary>
	public void RefreshLabels()
	{
		Singleton<cInventory>.Instance.inventoryRefs.diamondsLbl.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
		Singleton<cInventory>.Instance.inventoryRefs.coinsLbl.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
	}
}
