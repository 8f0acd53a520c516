using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fills the VIP dialog's market tab with the VIP-only catalogue items, the ones every other
/// market skips. Cells are the ordinary market cells, so a tap goes through eMarketBaseItemClick
/// to cMarketPurchase like any other market item; heroes (item type 39) included.
/// </summary>
public class cVipMarketView : Singleton<cVipMarketView>
{
	#region SINGLETON
	
	protected cVipMarketView() { }
	
	#endregion
	//--------------------------------------
	#region PRIVATE_MEMBER_VARIABLES
	
	private float boxX = 200f;
	private float boxY = 190f;
	private int previousCoins;
	private int previousGems;
	
	#endregion
	//--------------------------------------
	#region METHODS
	
	/// <summary>
	/// Builds one cell per visible item of GameData.VipItems, 260 units apart, in the order the
	/// other markets use: by level, then coins, then gems.
	/// </summary>
	public void Open()
	{
		rVipMarket refs = Singleton<cVip>.Instance.vipMarketRefs;
		NGUITools.SetActive(refs.marketView, true);
		
		// The currency snapshot lets RefreshItemsCosts skip work when gold and gems have not
		// changed.
		previousGems = Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins = Singleton<cData>.Instance.PlayerData.Gold;
		
		// Each open starts the list at its left end, as the army market tabs do.
		refs.scroll.transform.localPosition = new Vector3(-264f, -20f, 0);
		refs.scroll.clipOffset = new Vector2(264f, 0);
		
		List<mIsoObjectExt> myList = GenericHelper.SortOnLevelsCoinsDiamonds(Singleton<cData>.Instance.GameData.VipItems);
		float posX = 0;
		foreach (mIsoObjectExt item in myList)
		{
			if (item.IsVisible == 0)
				continue;
			
			GameObject cell = Instantiate(Resources.Load("marketBaseItem")) as GameObject;
			cell.name = "item";
			rMarketItem itemRefs = cell.GetComponent<rMarketItem>();
			
			cell.transform.parent = refs.grid.transform;
			cell.transform.localScale = Vector3.one;
			cell.transform.localPosition = new Vector3(posX, 0, 0);
			
			itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRefs.image);
			itemRefs.image.transform.localScale *= (GenericHelper.GetImageScale(boxX, boxY, itemRefs.image.width, itemRefs.image.height, true));
			
			SetVipItemData(itemRefs, item);
			posX += 260;
		}
	}
	
	/// <summary>
	/// VIP items have no level lock here: the VIP tier is what opens this market. Only the stats
	/// an item has are shown, its price, and how many the player owns; an item owned up to its
	/// MaxCount shows sold out and takes no taps.
	/// </summary>
	private void SetVipItemData(rMarketItem itemRefs, mIsoObjectExt item)
	{
		itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
		itemRefs.ItemId = item.ItemID;
		itemRefs.ItemType = item.ItemType;
		itemRefs.isLocked = false;
		itemRefs.image.alpha = 1f;
		
		NGUITools.SetActive(itemRefs.unlockedState, true);
		NGUITools.SetActive(itemRefs.lockedState, false);
		NGUITools.SetActive(itemRefs.sold, false);
		NGUITools.SetActive(itemRefs.army, false);
		NGUITools.SetActive(itemRefs.energy, false);
		NGUITools.SetActive(itemRefs.income, false);
		NGUITools.SetActive(itemRefs.stamina, false);
		NGUITools.SetActive(itemRefs.reputation, false);
		NGUITools.SetActive(itemRefs.coins, false);
		NGUITools.SetActive(itemRefs.diamonds, false);
		NGUITools.SetActive(itemRefs.description.gameObject, false);
		
		NGUITools.SetActive(itemRefs.attack, item.Attack > 0);
		if (item.Attack > 0)
		{
			itemRefs.attackCount.text = item.Attack.ToString();
			Singleton<cLocale>.Instance.SetLabelString("KEY_ATK", itemRefs.attackText);
			itemRefs.attackText.text += ":";
		}
		
		NGUITools.SetActive(itemRefs.defence, item.Defense > 0);
		if (item.Defense > 0)
		{
			itemRefs.defenceCount.text = item.Defense.ToString();
			Singleton<cLocale>.Instance.SetLabelString("KEY_DEF", itemRefs.defenceText);
			// Buildings (type 2) carry the building defence icon, everything else the army one.
			NGUITools.SetActive(itemRefs.armyDefence, item.ItemType != 2);
			NGUITools.SetActive(itemRefs.buildingDefence, item.ItemType == 2);
		}
		
		// A coin price takes precedence, as in the other markets. Both labels get their price,
		// 0 for the one not shown, since RefreshItemsCosts reads the prices back from them.
		itemRefs.coinsCount.text = item.Coins.ToString();
		itemRefs.diamondsCount.text = item.Diamonds.ToString();
		if (item.Coins > 0)
		{
			NGUITools.SetActive(itemRefs.coins, true);
		}
		else if (item.Diamonds > 0)
		{
			NGUITools.SetActive(itemRefs.diamonds, true);
		}
		SetCostColours(itemRefs);
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", itemRefs.ownedText);
		int owned = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID);
		NGUITools.SetActive(itemRefs.ownedItems, owned > 0);
		itemRefs.ownedCount.text = owned.ToString();
		
		if (item.MaxCount > 0 && item.MaxCount <= owned)
		{
			NGUITools.SetActive(itemRefs.sold, true);
			Singleton<cLocale>.Instance.SetLabelString("KEY_SOLD_OUT", itemRefs.soldLbl);
			itemRefs.isLocked = true;
		}
	}
	
	/// <summary>
	/// Children are destroyed from last to first, so the indices still to be visited do not shift.
	/// </summary>
	public void Close()
	{
		rVipMarket refs = Singleton<cVip>.Instance.vipMarketRefs;
		for (int i = refs.grid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(refs.grid.transform.GetChild(i).gameObject);
		}
		NGUITools.SetActive(refs.marketView, false);
	}
	
	/// <summary>
	/// Recolours the prices after gold or gems change; nothing is done when neither changed since
	/// the last look.
	/// </summary>
	public void RefreshItemsCosts()
	{
		if (previousGems == Singleton<cData>.Instance.PlayerData.Gems && previousCoins == Singleton<cData>.Instance.PlayerData.Gold)
		{
			return;
		}
		previousGems = Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins = Singleton<cData>.Instance.PlayerData.Gold;
		
		foreach (rMarketItem itemRefs in Singleton<cVip>.Instance.vipMarketRefs.grid.GetComponentsInChildren<rMarketItem>())
		{
			SetCostColours(itemRefs);
		}
	}
	
	/// <summary>
	/// Reads the prices back from the cell labels; a label that reads 0 stays white. Coins count
	/// as unaffordable only when the price is above both gold and bank coins, as in the other
	/// markets.
	/// </summary>
	private void SetCostColours(rMarketItem itemRefs)
	{
		int cost = GenericHelper.IntValue(itemRefs.coinsCount.text);
		int gems = GenericHelper.IntValue(itemRefs.diamondsCount.text);
		
		if (cost > 0 && cost > Singleton<cData>.Instance.PlayerData.Gold && cost > Singleton<cData>.Instance.PlayerData.BankCoins)
		{
			GenericHelper.SetLessCurrencyTextColor(itemRefs.coinsCount);
		}
		else
		{
			itemRefs.coinsCount.color = Color.white;
		}
		
		if (gems > 0 && gems > Singleton<cData>.Instance.PlayerData.Gems)
		{
			GenericHelper.SetLessCurrencyTextColor(itemRefs.diamondsCount);
		}
		else
		{
			itemRefs.diamondsCount.color = Color.white;
		}
	}
	
	#endregion
}
