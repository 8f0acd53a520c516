/*
 * Builds the vehicle page of the army market as a horizontal row of item cells. Open starts
 * LoadVehicles as a coroutine, which sorts GameData.VehicleItems, skips VIP and hidden items,
 * creates and fits a cell for each of the rest under the grid, records it in itemsRefDict by item
 * ID and fills it through SetVehicleData. Close stops a running load and destroys the cells.
 * RefreshItemsCosts recolors their prices later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cVehiclesView : Singleton<cVehiclesView>
{
	/// <summary>
	/// The first cell of a load comes from the marketBaseItem resource and each later one is cloned
	/// from the cell made before it; it is reset to null after a load and on Close.
	/// </summary>
	GameObject baseCell = null;
	Dictionary<string, object> itemsRefDict;
	
	/// <summary>
	/// Currency snapshot taken at load and at each recolor, compared by RefreshItemsCosts.
	/// </summary>
	int previousCoins = 0;
	int previousGems = 0;
	
	float boxX = 200;
	float boxY = 190;
	Vector3 baseImageScale = Vector3.one;

	protected cVehiclesView ()
	{
	}
	
	#region Open/Close Functions
	
	/// <summary>
	/// Load vehicles from item list
	/// </summary>
	static Coroutine loadVehiclesCoroutine = null;
	public void Open()
	{
		// The handle is kept so Close can stop a load that is still yielding between frames.
		loadVehiclesCoroutine = StartCoroutine(LoadVehicles());
		
	}

	IEnumerator LoadVehicles()
	{
		previousGems = Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins = Singleton<cData>.Instance.PlayerData.Gold;
		
		Singleton<cArmyMarket>.Instance.armyMarketRef.itemsList.transform.localPosition = new Vector3(-264.0f, -20.0f, 0);
		Singleton<cArmyMarket>.Instance.armyMarketRef.itemsList.GetComponent<UIPanel>().clipOffset = new Vector2(264.0f, 0);

		
		List<mIsoObjectExt> myList = GenericHelper.SortOnLevelsCoinsDiamonds(Singleton<cData>.Instance.GameData.VehicleItems);
		
		itemsRefDict = new Dictionary<string, object>();
		float posX = 0;
		
		for(int i=0; i<myList.Count; i++)
		{
			mIsoObjectExt item;
			rMarketItem itemRefs = null;
			
			mIsoObjectExt entry = myList[i];
			
			// From index 4 on, each entry waits one frame here and one more before SetVehicleData,
			// so only the first four are built in the opening frame; the index counts skipped
			// items too.
			if(i >= 4)
				yield return null;
			
			item = entry;
			
			// VIP items and items with IsVisible 0 get no cell and do not advance posX.
			if(item.IsVip || (item.IsVisible == 0))
			{
				continue;
			}
			
			if(baseCell == null)
			{
				baseCell = Instantiate(Resources.Load("marketBaseItem")) as GameObject;
				baseImageScale = baseCell.GetComponent<rMarketItem>().image.transform.localScale;
			}
			else
				baseCell = Instantiate(baseCell) as GameObject;
			
			baseCell.name = "item";
			itemRefs = baseCell.GetComponent<rMarketItem>();
			baseCell.transform.parent = Singleton<cArmyMarket>.Instance.armyMarketRef.grid.transform;
			baseCell.transform.localScale = Vector3.one;
			
			itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRefs.image);
			
			// posX grows by 260 only for shown items, so the third shown item sits at x 520
			// whatever was skipped.
			baseCell.transform.localPosition = new Vector3(posX, 0, 0);
			
			itemRefs.image.transform.localScale = baseImageScale * GenericHelper.GetImageScale(boxX, boxY,
				itemRefs.image.width, itemRefs.image.height, true);
			
			// Add throws on a second item with the same ItemID, which ends the coroutine.
			itemsRefDict.Add(item.ItemID.ToString(), itemRefs);
			
			if(i >= 4)
				yield return null;
			
			SetVehicleData(itemRefs, item);
			
			posX += 260;
		}
		baseCell = null;
	}
	
	/// <summary>
	/// Below UnlockLevel, the cell shows the locked layout with the required level, an image at
	/// alpha 0.6 and isLocked set. Otherwise it hides every stat and price widget, then shows
	/// defence, attack, at most one price, the owned badge and sold out as they apply.
	/// </summary>
	void SetVehicleData(rMarketItem itemRefs, mIsoObjectExt item)
	{
		itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
	
		itemRefs.ItemId = item.ItemID;
		itemRefs.ItemType = item.ItemType;

		NGUITools.SetActive(itemRefs.sold, false);
		
		if(Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel)
		{
			// The frame color is picked in order: a diamond price first, then IsThemed, else
			// white.
			if(item.Diamonds > 0)
			{
				itemRefs.itemBgLockedFrame.color = new Color(0.3333333f, 0.1607843f, 0.9843137f);
			}
			else if(item.IsThemed)
			{
				itemRefs.itemBgLockedFrame.color = new Color(0.003921569f, 0.6117647f, 0.6627451f);
			}
			else
			{
				itemRefs.itemBgLockedFrame.color = Color.white;
			}
			
			NGUITools.SetActive(itemRefs.unlockedState, false);
			NGUITools.SetActive(itemRefs.lockedState, true);
			Singleton<cLocale>.Instance.SetLabelString("KEY_REQUIRES", itemRefs.unlockLevelRequiresLabel);
			Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL", itemRefs.unlockLevel);
			itemRefs.unlockLevelCount.text = item.UnlockLevel.ToString();
			
			itemRefs.isLocked = true;

			itemRefs.image.alpha = 0.6f;
		}
		else
		{
			if(item.Diamonds > 0)
			{
				itemRefs.itemBgUnlockedFrame.color = new Color(0.3333333f, 0.1607843f, 0.9843137f);
			}
			else if(item.IsThemed)
			{
				itemRefs.itemBgUnlockedFrame.color = new Color(0.003921569f, 0.6117647f, 0.6627451f);
			}
			else
			{
				itemRefs.itemBgUnlockedFrame.color = Color.white;
			}
			
			itemRefs.image.alpha = 1.0f;
			
			NGUITools.SetActive(itemRefs.unlockedState, true);
			NGUITools.SetActive(itemRefs.lockedState, false);
			NGUITools.SetActive(itemRefs.army, false);
			NGUITools.SetActive(itemRefs.energy, false);
			NGUITools.SetActive(itemRefs.income, false);
			NGUITools.SetActive(itemRefs.reputation, false);
			NGUITools.SetActive(itemRefs.stamina, false);
			NGUITools.SetActive(itemRefs.reputation, false);
			NGUITools.SetActive(itemRefs.coins, false);
			NGUITools.SetActive(itemRefs.diamonds, false);
			NGUITools.SetActive(itemRefs.description.gameObject, false);
			NGUITools.SetActive(itemRefs.attack.gameObject, true);
			itemRefs.isLocked = false;
			itemRefs.coins.transform.localPosition = new Vector3(-45, 0, 0);
			itemRefs.diamonds.transform.localPosition = new Vector3(-45, 0, 0);
			Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", itemRefs.ownedText);
			
			NGUITools.SetActive(itemRefs.defence, true);
			itemRefs.defenceCount.text = item.Defense.ToString();
			NGUITools.SetActive(itemRefs.armyDefence, true);
			NGUITools.SetActive(itemRefs.buildingDefence, false);
			Singleton<cLocale>.Instance.SetLabelString("KEY_DEF", itemRefs.defenceText);
			
			itemRefs.attackCount.text = item.Attack.ToString();
			Singleton<cLocale>.Instance.SetLabelString("KEY_ATK", itemRefs.attackText);
			itemRefs.attackText.text += ":";
			
			// A coin price wins over a diamond one. Coins get the shortage color only when above
			// both Gold and BankCoins, while diamonds are checked against Gems alone.
			if(item.Coins > 0)
			{
				NGUITools.SetActive(itemRefs.coins, true);
				itemRefs.coinsCount.text = item.Coins.ToString();
				
				if(item.Coins > Singleton<cData>.Instance.PlayerData.Gold
					&& item.Coins > Singleton<cData>.Instance.PlayerData.BankCoins)
				{
					GenericHelper.SetLessCurrencyTextColor(itemRefs.coinsCount);
					itemRefs.coinsCount.snsForceStyle = false;
				}	
				else
					itemRefs.coinsCount.color = Color.white;
			}
			else if(item.Diamonds > 0)
			{
				NGUITools.SetActive(itemRefs.diamonds, true);
				itemRefs.diamondsCount.text = item.Diamonds.ToString();
				
				if(item.Diamonds > Singleton<cData>.Instance.PlayerData.Gems)
				{
					GenericHelper.SetLessCurrencyTextColor(itemRefs.diamondsCount);
					itemRefs.coinsCount.snsForceStyle = false;
				}	
				else
					itemRefs.diamondsCount.color = Color.white;
			}
			
			if(Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID) > 0)
			{
				NGUITools.SetActive(itemRefs.ownedItems, true);
				itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID).ToString();
			}
			else
				NGUITools.SetActive(itemRefs.ownedItems, false);
				
			// MaxCount 0 means no cap. With MaxCount 3 and 3 owned, the cell shows sold out and
			// isLocked is set even though the level allows it.
			if(item.MaxCount > 0 && item.MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID))
			{
				NGUITools.SetActive(itemRefs.sold, true);
				Singleton<cLocale>.Instance.SetLabelString("KEY_SOLD_OUT", itemRefs.soldLbl);
				itemRefs.isLocked = true;
			}
		}
	}
	
	/// <summary>
	/// Removes all items from the table
	/// </summary>
	public void Close()
	{
		// Stopping the load first keeps it from adding cells to the grid after they are destroyed.
		if(loadVehiclesCoroutine != null)
		{
			StopCoroutine(loadVehiclesCoroutine);
			loadVehiclesCoroutine = null;
		}
		
		if(Singleton<cArmyMarket>.Instance.armyMarketRef.grid.transform.childCount > 0)
		{
			// Destroy takes effect at the end of the frame, so the children can be walked while
			// being destroyed.
			foreach(Transform _child in Singleton<cArmyMarket>.Instance.armyMarketRef.grid.transform)
			{
				GameObject.Destroy(_child.gameObject);
			}
		}
		baseCell = null;
	}
	
	#endregion
	
	#region Currency Functions
	
	/// <summary>
	/// To refresh the labels to see if sufficient currency is available
	/// </summary>
	public void RefreshLabels()
	{
		RefreshItemsCosts();
	}
	
	/// <summary>
	/// To refresh the Gold/Diamond costs - color turns red if insufficient currency, else white
	/// </summary>
	public void RefreshItemsCosts()
	{
		// Only Gems and Gold are compared, so a change in BankCoins alone does not recolor.
		if(previousGems == Singleton<cData>.Instance.PlayerData.Gems && previousCoins == Singleton<cData>.Instance.PlayerData.Gold)
			return;
		
		int price = 0;
		int diamonds = 0;
		
		previousGems = Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins = Singleton<cData>.Instance.PlayerData.Gold;

		rMarketItem[] items = Singleton<cArmyMarket>.Instance.armyMarketRef.grid.GetComponentsInChildren<rMarketItem>();
		foreach(rMarketItem _item in items)
		{
			// Prices are read back from each cell's label text; a value of 0 fails the > 0 checks
			// and stays white.
			price = GenericHelper.IntValue(_item.coinsCount.text);
			diamonds = GenericHelper.IntValue(_item.diamondsCount.text);
			
			if(price > 0 && price > Singleton<cData>.Instance.PlayerData.Gold
				&& price > Singleton<cData>.Instance.PlayerData.BankCoins)
			{
				GenericHelper.SetLessCurrencyTextColor(_item.coinsCount);
			}	
			else
				_item.coinsCount.color = Color.white;
			
			if(diamonds > 0 && diamonds > Singleton<cData>.Instance.PlayerData.Gems)
			{
				GenericHelper.SetLessCurrencyTextColor(_item.diamondsCount);
			}	
			else
				_item.diamondsCount.color = Color.white;
		}
	}
	#endregion
}
