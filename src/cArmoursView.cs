/*
 * Builds the armour tab of the army market as a horizontal row of cells, one per visible non-VIP
 * armour item, each made from a prefab under the shared grid. LoadArmours runs as a coroutine that
 * starts yielding frames from the fifth list entry, so building is spread over frames.
 * SetArmourData fills each cell with its locked or unlocked look, price and owned count.
 * itemsRefDict lets UpdateItemCount patch a single cell after a purchase. The stored coin and gem
 * balances let RefreshItemsCosts skip recolouring when nothing changed, and Close stops a running
 * build before destroying the grid's children.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class cArmoursView : Singleton<cArmoursView>
{
	
	protected cArmoursView () {}

	/// <summary>
	/// Target box size handed to GenericHelper.GetImageScale so every item image is fitted to the
	/// same 200 by 190 area.
	/// </summary>
	private float boxX = 200f;
	private float boxY = 190f;
	private GameObject baseCell;
	/// <summary>
	/// Item ID as a string mapped to its rMarketItem cell; rebuilt on every load, and
	/// Dictionary.Add throws if the same item ID appears twice.
	/// </summary>
	private Dictionary<string, System.Object> itemsRefDict;
	/// <summary>
	/// Balances seen at the last price recolour; RefreshItemsCosts compares the current balances
	/// against these to decide whether work is needed.
	/// </summary>
	int previousCoins;
	int previousGems;
	
	/// <summary>
	/// Static, and kept so Close can stop a build that is still adding cells.
	/// </summary>
	static Coroutine loadArmoursCoroutine = null;
	public void Open()
	{
		loadArmoursCoroutine = StartCoroutine(LoadArmours());
    }

	IEnumerator LoadArmours() {
		
		previousGems = Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins = Singleton<cData>.Instance.PlayerData.Gold;
		// Moves the list back to its start and gives the clip offset the opposite value (-264
		// against 264), so the visible area stays on the first cells.
		Singleton<cArmyMarket>.Instance.armyMarketRef.itemsList.transform.localPosition = new Vector3(-264f, -20f, 0);
		Singleton<cArmyMarket>.Instance.armyMarketRef.itemsList.GetComponent<UIPanel>().clipOffset = new Vector2(264f, 0);
		
		List <mIsoObjectExt> myList = GenericHelper.SortOnLevelsCoinsDiamonds(Singleton<cData>.Instance.GameData.ArmorItems);
		itemsRefDict = new Dictionary<string, System.Object>();
		float posX = 0;
		rMarketItem itemRefs = null;
		// i counts every sorted item, hidden ones included, so the first four entries are built
		// within one frame and each later entry waits one more frame.
		for (int i = 0; i < myList.Count; i++) {
			if(i >= 4) {
				yield return null;
			}
			mIsoObjectExt item = myList[i];
            
            // Skipped items do not advance posX, so visible cells stay packed with no gaps.
            if (item.IsVip || item.IsVisible == 0)
				continue;
			
			// Every cell is instantiated from the prefab so no cell inherits an already scaled
			// image. baseCell is reset afterwards so the next open starts from the prefab again.
			if(baseCell == null){
				baseCell = Instantiate(Resources.Load("marketBaseItem")) as GameObject;
			}else{
				baseCell = Instantiate(Resources.Load("marketBaseItem")) as GameObject;
			}
			baseCell.name = "item";
			itemRefs = baseCell.GetComponent<rMarketItem>();
			
			baseCell.transform.parent = Singleton<cArmyMarket>.Instance.armyMarketRef.grid.transform;
			baseCell.transform.localScale = Vector3.one;
			baseCell.transform.localPosition = new Vector3(posX, 0, 0);

			// Update image
			itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRefs.image);
			// The current scale is multiplied rather than replaced, which is why each cell must
			// start from a fresh prefab instance.
			itemRefs.image.transform.localScale *= (GenericHelper.GetImageScale(boxX, boxY, itemRefs.image.width, itemRefs.image.height, true));
			
			itemsRefDict.Add(item.ItemID.ToString(), itemRefs);

			// A second yield for later entries, so placing the cell and filling its data fall in
			// separate frames.
			if(i >= 4) {
				yield return null;
			}
			
			SetArmourData(itemRefs, item);
			// Cells sit 260 units apart: the third visible cell lands at x = 520.
			posX += 260;
		}
		baseCell = null;
        Singleton<SNSLoader>.Instance.Hide();
	}
	
	/// <summary>
	/// Fills one cell from item data and player state. The locked branch returns early, so the
	/// price, owned and sold-out widgets keep whatever the prefab gives them.
	/// </summary>
	void SetArmourData(rMarketItem itemRefs, mIsoObjectExt item){

		itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
		
		itemRefs.ItemId = item.ItemID;
		itemRefs.ItemType = item.ItemType;
		NGUITools.SetActive(itemRefs.sold, false);

		// An item is locked while the player's level is below its unlock level. The frame colour
		// follows one rule in both branches: diamond items get purple, themed items teal, all
		// others white.
		if(Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel	) {
			if (item.Diamonds > 0) {
				itemRefs.itemBgLockedFrame.color = new Color (84f/255f, 41f/255f, 251f/255f);//purple
			} else if (item.IsThemed) {
				itemRefs.itemBgLockedFrame.color = new Color (1f/255f, 156f/255f, 169f/255f);
			} else {
				itemRefs.itemBgLockedFrame.color = new Color (1f, 1f, 1f);
			}
			NGUITools.SetActive(itemRefs.unlockedState, false);
			NGUITools.SetActive(itemRefs.lockedState, true);

			Singleton<cLocale>.Instance.SetLabelString("KEY_REQUIRES", itemRefs.unlockLevelRequiresLabel);
			Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL", itemRefs.unlockLevel);
			itemRefs.unlockLevelCount.text = item.UnlockLevel.ToString();
			
			itemRefs.isLocked = true;
			itemRefs.image.alpha = 0.6f;

			return;
		
		} else {
			if (item.Diamonds > 0) {
				itemRefs.itemBgUnlockedFrame.color = new Color (84f/255f, 41f/255f, 251f/255f);//purple
			} else if (item.IsThemed) {
				itemRefs.itemBgUnlockedFrame.color = new Color (1f/255f, 156f/255f, 169f/255f);
			} else {
				itemRefs.itemBgUnlockedFrame.color = new Color (1f, 1f, 1f);
			}
			
			itemRefs.image.alpha = 1f;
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
			
			// Coins and diamonds share one position; only one of them is switched on below.
			itemRefs.coins.transform.localPosition = new Vector3(-45 , 0, 0);
			itemRefs.diamonds.transform.localPosition = new Vector3(-45 , 0, 0);
			
			Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", itemRefs.ownedText);
			
			NGUITools.SetActive(itemRefs.defence, true);
			itemRefs.defenceCount.text = item.Defense.ToString();
			NGUITools.SetActive(itemRefs.armyDefence, true);
			NGUITools.SetActive(itemRefs.buildingDefence, false);
			Singleton<cLocale>.Instance.SetLabelString("KEY_DEF", itemRefs.defenceText);
			
			itemRefs.attackCount.text = item.Attack.ToString();
			Singleton<cLocale>.Instance.SetLabelString("KEY_ATK", itemRefs.attackText);
			itemRefs.attackText.text += ":";
			
			// Coins take priority: an item priced in both coins and diamonds shows only its coin
			// price.
			if (item.Coins > 0)
			{
				NGUITools.SetActive(itemRefs.coins, true);
				itemRefs.coinsCount.text = item.Coins.ToString();
                // The price turns to the shortage colour only when it exceeds both Gold and
                // BankCoins; with price 500, Gold 300 and BankCoins 600 it stays white.
                if (item.Coins > Singleton<cData>.Instance.PlayerData.Gold && item.Coins > Singleton<cData>.Instance.PlayerData.BankCoins) {
                    GenericHelper.SetLessCurrencyTextColor(itemRefs.coinsCount);
                    itemRefs.coinsCount.snsForceStyle = false;
				}else{
					itemRefs.coinsCount.color = Color.white;
				}
			}
			else if (item.Diamonds > 0)
			{
				NGUITools.SetActive(itemRefs.diamonds, true);
				itemRefs.diamondsCount.text = item.Diamonds.ToString();
				if (item.Diamonds > Singleton<cData>.Instance.PlayerData.Gems)
                {
                    GenericHelper.SetLessCurrencyTextColor(itemRefs.diamondsCount);
                    itemRefs.coinsCount.snsForceStyle = false;
                } else {
					itemRefs.diamondsCount.color = Color.white;
				}
			}
			
			if (Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID) > 0) {
				NGUITools.SetActive(itemRefs.ownedItems, true);
				itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID).ToString ();
			} else {
				NGUITools.SetActive(itemRefs.ownedItems, false);
			}
			
			// A MaxCount of 0 means no cap. Once the owned count reaches the cap, the sold badge
			// shows and the cell is flagged locked.
			if (item.MaxCount > 0 && item.MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (item.ItemID)) {
				NGUITools.SetActive(itemRefs.sold, true);
				Singleton<cLocale>.Instance.SetLabelString("KEY_SOLD_OUT", itemRefs.soldLbl);
			itemRefs.isLocked = true;
			}
			
		}
	}
	
	/// <summary>
	/// Finds the cell through itemsRefDict, so it only works after LoadArmours has added that item.
	/// The shown count comes from the argument, while the sold-out test reads the player's counter
	/// dictionary. The sold badge is only turned on here and never off.
	/// </summary>
	public void UpdateItemCount(int itemId, int count, int MaxCount) {
		
		rMarketItem itemRefs = (rMarketItem)GenericHelper.GetObject(itemId.ToString (), itemsRefDict);
		itemRefs.ownedCount.text = count.ToString ();
		if (MaxCount > 0)
			if (MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue (itemId)) {
				NGUITools.SetActive(itemRefs.sold, true);
				Singleton<cLocale>.Instance.SetLabelString("KEY_SOLD_OUT", itemRefs.soldLbl);
			itemRefs.isLocked = true;
			}
		if (count > 0) {
			NGUITools.SetActive(itemRefs.ownedItems, true);
		} else {
			NGUITools.SetActive(itemRefs.ownedItems, false);
		}
		
	}

	public void Close()
	{
		// Stops the build first, so the coroutine cannot add new cells after the grid is cleared.
		if(loadArmoursCoroutine != null)
		{
			StopCoroutine(loadArmoursCoroutine);
			loadArmoursCoroutine = null;
		}
		
		// Removes every child of the shared grid; Unity's Destroy takes effect at the end of the
		// frame, not during the loop.
		if (Singleton<cArmyMarket>.Instance.armyMarketRef.grid.transform.childCount > 0)
		{
			foreach(Transform child in  Singleton<cArmyMarket>.Instance.armyMarketRef.grid.transform)
			{
				Destroy(child.gameObject);
			}
		}
		baseCell = null;
	}
	
	public void RefreshLabels()
	{
		RefreshItemsCosts (false);
	}
	
	/// <summary>
	/// Recolours the prices of all cells currently in the grid, reading each price back from its
	/// label text instead of the item data. It returns at once when Gems and Gold match the stored
	/// snapshot, unless forceUpdate is set; a purchase passes true.
	/// </summary>
	public void RefreshItemsCosts(bool forceUpdate = false)
	{
		if(previousGems == Singleton<cData>.Instance.PlayerData.Gems && previousCoins == Singleton<cData>.Instance.PlayerData.Gold && !forceUpdate) {
			return;
		}		
		
		int cost = 0, gems = 0;
		
		// The snapshot is taken before the loop, so the next unforced call with the same balances
		// does nothing.
		previousGems = Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins = Singleton<cData>.Instance.PlayerData.Gold;
		
		foreach (rMarketItem itemref in Singleton<cArmyMarket>.Instance.armyMarketRef.grid.GetComponentsInChildren<rMarketItem>())
		{
			cost = GenericHelper.IntValue (itemref.coinsCount.text);
			gems = GenericHelper.IntValue (itemref.diamondsCount.text);
            // A zero price fails the first test and stays white, so an unused currency label is
            // never marked short.
            if (cost > 0 && cost > Singleton<cData>.Instance.PlayerData.Gold && cost > Singleton<cData>.Instance.PlayerData.BankCoins) {
                GenericHelper.SetLessCurrencyTextColor(itemref.coinsCount);
			}else{
				itemref.coinsCount.color = Color.white;
			}
			
			if (gems > 0 && gems > Singleton<cData>.Instance.PlayerData.Gems) {
				GenericHelper.SetLessCurrencyTextColor(itemref.diamondsCount);
			}else{
				itemref.diamondsCount.color = Color.white;
			}
		}
	}
}
