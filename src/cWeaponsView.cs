/*
 * Builds the weapon page of the army market as a horizontal row of item cells and keeps them
 * current after trades. LoadWeapons, run as a coroutine by Open, sorts GameData.WeaponItems, skips
 * VIP and hidden items, creates and fits a cell per remaining item, stores it in itemsRefDict by
 * item ID, fills it with SetWeaponData and, in tutorial mode, points the tutorial at a buyable
 * weapon. UpdateItemCount finds cells through that dictionary, RefreshItemsCosts recolors prices,
 * and Close stops loading and destroys the cells.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cWeaponsView : Singleton<cWeaponsView>
{
	/// <summary>
	/// Template for the next cell: the resource prefab when null, otherwise the cell built just
	/// before; it is cleared after a load and on Close.
	/// </summary>
	GameObject baseCell = null;
	/// <summary>
	/// Filled by LoadWeapons; UpdateItemCount looks cells up here, so it only knows cells from the
	/// latest load.
	/// </summary>
	Dictionary<string, object> itemsRefDict;
	
	/// <summary>
	/// Currencies as of the last load or recolor, used to skip RefreshItemsCosts when nothing
	/// changed.
	/// </summary>
	int previousCoins = 0;
	int previousGems = 0;
	
	float boxX = 200;
	float boxY = 190;
	Vector3 baseImageScale = Vector3.one;

	protected cWeaponsView ()
	{
	}
	
	#region Open/Close Functions
	
	/// <summary>
	/// Load weapons from item list
	/// </summary>
	static Coroutine loadWeaponsCoroutine = null;
	public void Open()
	{
		loadWeaponsCoroutine = StartCoroutine(LoadWeapons());
	}

	IEnumerator LoadWeapons()
	{
		previousGems = Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins = Singleton<cData>.Instance.PlayerData.Gold;
		
		Singleton<cArmyMarket>.Instance.armyMarketRef.itemsList.transform.localPosition = new Vector3(-264.0f, -20.0f, 0);
		Singleton<cArmyMarket>.Instance.armyMarketRef.itemsList.GetComponent<UIPanel>().clipOffset = new Vector2(264.0f, 0);

		
		List<mIsoObjectExt> myList = GenericHelper.SortOnLevelsCoinsDiamonds(Singleton<cData>.Instance.GameData.WeaponItems);
		
		itemsRefDict = new Dictionary<string, object>();
		float posX = 0;
		
		for(int i=0; i<myList.Count; i++)
		{
			mIsoObjectExt item;
			rMarketItem itemRefs = null;
			
			mIsoObjectExt entry = myList[i];
			
			// From index 4 on, the loop waits one frame here and one more before SetWeaponData,
			// counting skipped entries too, so the first four are built at once and the rest
			// spread over frames.
			if(i >= 4)
				yield return null;
			
			item = entry;
			
			// Hidden (IsVisible 0) and VIP weapons are left out and take no slot in the row.
			if(item.IsVip || (item.IsVisible==0))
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
			
			// Each shown weapon sits 260 to the right of the one before, and the first is at 0.
			baseCell.transform.localPosition = new Vector3(posX, 0, 0);
			
			itemRefs.image.transform.localScale = baseImageScale * GenericHelper.GetImageScale(boxX, boxY,
				itemRefs.image.width, itemRefs.image.height, true);
			
			// A repeated ItemID makes Add throw, which stops the load.
			itemsRefDict.Add(item.ItemID.ToString(), itemRefs);
			
			if(i >= 4)
				yield return null;

			SetWeaponData(itemRefs, item);
			
			posX += 260;
			
			// Each weapon that is unlocked by level and priced in coins is handed to the tutorial,
			// so the last such weapon's ID remains in weaponItemId. baseCell is cleared so the
			// next cell comes from the resource instead of cloning the selected one.
			if(Singleton<cTutorial>.Instance.IsTutorialMode())
			{
				if(item.UnlockLevel <= Singleton<cData>.Instance.PlayerData.Level && item.Coins > 0)
				{
					Singleton<cTutorial>.Instance.weaponItemId = item.ItemID;
					Singleton<cTutorial>.Instance.SelectWeapon(baseCell.transform);
					baseCell = null;
				}
			}
		}
		baseCell = null;
	}
	
	/// <summary>
	/// Locked weapons (player Level below UnlockLevel) get the locked layout, the required level,
	/// alpha 0.6 and isLocked. Unlocked ones hide all optional widgets first and then show defence,
	/// attack, one price, the owned badge and sold out as they apply.
	/// </summary>
	void SetWeaponData(rMarketItem itemRefs, mIsoObjectExt item)
	{
		itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
		itemRefs.ItemId = item.ItemID;
		itemRefs.ItemType = item.ItemType;

		NGUITools.SetActive(itemRefs.sold, false);
		
		if(Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel)
		{
			// A diamond price decides the frame color before IsThemed does; anything else gets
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
			itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID).ToString();
			
			NGUITools.SetActive(itemRefs.defence, true);
			itemRefs.defenceCount.text = item.Defense.ToString();
			NGUITools.SetActive(itemRefs.armyDefence, true);
			NGUITools.SetActive(itemRefs.buildingDefence, false);
			Singleton<cLocale>.Instance.SetLabelString("KEY_DEF", itemRefs.defenceText);
			
			itemRefs.attackCount.text = item.Attack.ToString();
			Singleton<cLocale>.Instance.SetLabelString("KEY_ATK", itemRefs.attackText);
			itemRefs.attackText.text += ":";
			
			// Only the coin price shows when Coins > 0, else the diamond price when Diamonds > 0.
			// Coins 800 with Gold 500 and BankCoins 900 stays white, since it is not above both.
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
				
			// A MaxCount above 0 caps ownership: once the owned count reaches it, the cell reads
			// sold out and isLocked is set.
			if(item.MaxCount > 0 && item.MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID))
			{
				NGUITools.SetActive(itemRefs.sold, true);
				Singleton<cLocale>.Instance.SetLabelString("KEY_SOLD_OUT", itemRefs.soldLbl);
				itemRefs.isLocked = true;
			}
		}
	}
	
	/// <summary>
	/// Updates a cell after a trade: the owned label takes count, and the badge shows when count
	/// &gt; 0. Sold out is checked against ItemCounterDic, which must already hold the new count,
	/// and is only ever switched on here. The item must have a cell from the latest load.
	/// </summary>
	public void UpdateItemCount(int itemId, int count, int MaxCount)
	{
		rMarketItem _itemRefs = (rMarketItem)GenericHelper.GetObject(itemId.ToString(), itemsRefDict);
		_itemRefs.ownedCount.text = count.ToString();
		
		if(MaxCount > 0 && MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(itemId))
		{
			NGUITools.SetActive(_itemRefs.sold, true);
			Singleton<cLocale>.Instance.SetLabelString("KEY_SOLD_OUT", _itemRefs.soldLbl);
			_itemRefs.isLocked = true;
		}
		
		if(count > 0)
		{
			NGUITools.SetActive(_itemRefs.ownedItems, true);
		}
		else
			NGUITools.SetActive(_itemRefs.ownedItems, false);
	}
	
	/// <summary>
	/// Removes all items from the table
	/// </summary>
	public void Close()
	{
		// Stopping first keeps the coroutine from adding cells after the grid is cleared.
		if(loadWeaponsCoroutine != null)
		{
			StopCoroutine(loadWeaponsCoroutine);
			loadWeaponsCoroutine = null;
		}
		
		if(Singleton<cArmyMarket>.Instance.armyMarketRef.grid.transform.childCount > 0)
		{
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
	public void RefreshItemsCosts(bool forceUpdate = false)
	{
		// With forceUpdate, prices are recolored even when Gems and Gold match the snapshot;
		// cWeapons passes true after each trade.
		if(previousGems == Singleton<cData>.Instance.PlayerData.Gems && previousCoins == Singleton<cData>.Instance.PlayerData.Gold && !forceUpdate)
			return;
		
		int price = 0;
		int diamonds = 0;
		
		previousGems = Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins = Singleton<cData>.Instance.PlayerData.Gold;

		rMarketItem[] items = Singleton<cArmyMarket>.Instance.armyMarketRef.grid.GetComponentsInChildren<rMarketItem>();
		foreach(rMarketItem _item in items)
		{
			// Costs come from the cells' label texts, and a 0 value is never marked as short.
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
