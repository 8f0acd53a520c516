/*
 * Builds and maintains the contents of the expansion market screen. That is a scrollable grid
 * holding one prefab instance per listed boost, expansion or special crate, plus the coin, gem and
 * army labels. Data comes from cData, text from cLocale and images from cCatalog, and every widget
 * is reached through cExpansions.expansionMarketRef. Each Load method stores the player's gems and
 * gold, positions the scroll area and grid, instantiates items and asks the grid to reposition;
 * CloseTab destroys the items again. RefreshItemsCosts recolours prices only when gems or gold
 * differ from the stored values.
 */
using UnityEngine;
using System;

public class cExpansionsView : Singleton<cExpansionsView>
{
	/// <summary>
	/// Distinct from cExpansions.currentTab, which is the value RefreshItemsCosts reads; CloseTab
	/// resets this one to None.
	/// </summary>
	public CurrentTab currentTab;
	
	/// <summary>
	/// Used by OpenExpansionDlg to draw the boosts tab as selected and the other two as unselected.
	/// </summary>
	string selectedTabName="selectedTab";
	string normalTabName="normalTab";
	
	/// <summary>
	/// Player gems and gold at the last grid build or cost refresh. RefreshItemsCosts does nothing
	/// while both still match the current values.
	/// </summary>
	int previousCoins					= 0;
	int previousGems					= 0;
	
	protected cExpansionsView()
	{
	}
	
	#region public methods
	
	
	/// <summary>
	/// Sets the three tab captions from locale keys: the boosts tab gets KEY_POTIONS and the
	/// specials tab gets KEY_CHESTS.
	/// </summary>
	private void Initialize()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_EXPANSIONS",Singleton<cExpansions>.Instance.expansionMarketRef.expansionTabLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_POTIONS", Singleton<cExpansions>.Instance.expansionMarketRef.boostsTabLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CHESTS", Singleton<cExpansions>.Instance.expansionMarketRef.specialsTabLabel);
	}
	
	/// <summary>
	/// Shows the menu blocker and the expansion menu, styles the tabs, fills the currency labels
	/// and builds the boosts grid. SelectTab relies on cExpansions.currentTab already being boosts,
	/// which cExpansions.OpenExpansionDlg sets before starting the coroutine.
	/// </summary>
	public void OpenExpansionDlg()
	{		
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.menuBlocker, true);	
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.expansionMenu, true);		
		Singleton<cExpansions>.Instance.SelectTab();
		
		Initialize();
		
		Singleton<cExpansions>.Instance.expansionMarketRef.coinsLabel.text		= Singleton<cData>.Instance.PlayerData.Gold.ToString();
		Singleton<cExpansions>.Instance.expansionMarketRef.diamondsLabel.text	= Singleton<cData>.Instance.PlayerData.Gems.ToString();
		Singleton<cExpansions>.Instance.expansionMarketRef.armyLabel.text		= Singleton<cData>.Instance.PlayerData.ArmyCount.ToString();
		
		// Writes the same boosts-selected sprite state that SelectTab has just applied.
		Singleton<cExpansions>.Instance.expansionMarketRef.boostsTab.normalSprite		= selectedTabName;
		Singleton<cExpansions>.Instance.expansionMarketRef.expansionTab.normalSprite	= normalTabName;
		Singleton<cExpansions>.Instance.expansionMarketRef.specialsTab.normalSprite		= normalTabName;
		
		LoadBoosts();
		Singleton<cData>.Instance.GameData.currentUI	= mGameData.UI.expansionsMarket;
	}

	public void RefreshLabels()
	{
		Singleton<cExpansions>.Instance.expansionMarketRef.coinsLabel.text		= Singleton<cData>.Instance.PlayerData.Gold.ToString();
		Singleton<cExpansions>.Instance.expansionMarketRef.diamondsLabel.text	= Singleton<cData>.Instance.PlayerData.Gems.ToString();
		Singleton<cExpansions>.Instance.expansionMarketRef.armyLabel.text		= Singleton<cData>.Instance.PlayerData.ArmyCount.ToString();
		
		// The currency labels are rewritten on every call, while price colours change only when
		// gems or gold moved since the last snapshot.
		RefreshItemsCosts();
	}
	
	public void CloseExpansionDlg()
	{
		CloseTab();
		
		// The blocker is released a frame later rather than at once, while the menu object is
		// hidden immediately.
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();		
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.expansionMenu, false);	
		// Closing the main market also destroys the market root object that holds expansionMenu.
		Singleton<cMarket>.Instance.CloseMarketMainDialog();
	}
	
	public void CloseTab()
	{
		// Walks children from the last index down to 0. Object.Destroy takes effect at the end of
		// the frame, so the destroyed children stay counted under the grid until then.
		for(int i = Singleton<cExpansions>.Instance.expansionMarketRef.grid.transform.childCount - 1;i >= 0;i --)
		{
			UnityEngine.Object.Destroy(Singleton<cExpansions>.Instance.expansionMarketRef.grid.transform.GetChild(i).gameObject);
		}
		currentTab									= CurrentTab.None;
	}
	
	public void LoadBoosts()
	{
		// Snapshot that RefreshItemsCosts compares against later.
		previousGems	= Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins	= Singleton<cData>.Instance.PlayerData.Gold;
		
		// Boosts and expansions share one layout: scroll area shifted left by 260 with a matching
		// clip offset, 260-unit cells, and the grid at the origin. Specials use 450-unit cells
		// with the grid moved 80 to the right.
		Singleton<cExpansions>.Instance.expansionMarketRef.scroll.transform.localPosition	= new Vector3(-260,-20, 0);
		Singleton<cExpansions>.Instance.expansionMarketRef.scroll.clipOffset				= new Vector2(260,0);
		Singleton<cExpansions>.Instance.expansionMarketRef.grid.cellWidth					= 260;
	
		Singleton<cExpansions>.Instance.expansionMarketRef.grid.transform.localPosition 	= new Vector3(0,0,0);
		
		foreach(System.Collections.Generic.KeyValuePair<string, object> pair  in Singleton<cData>.Instance.GameData.BoostItems)
		{
			rMarketItem itemRefs = null;			
			mIsoObjectExt item	= (mIsoObjectExt)pair.Value;
			
			// Skips VIP entries and entries whose IsVisible flag is 0.
			if(item.IsVip || item.IsVisible == 0)
				continue;
			// Item ID 289 is never listed on the boosts tab.
			if(item.ItemID == 289)
				continue;
				
			// Each listed entry gets its own marketExpansionItem prefab instance loaded from
			// Resources.
			GameObject itemSprite = UnityEngine.Object.Instantiate(Resources.Load("marketExpansionItem")) as GameObject;
			itemRefs = itemSprite.GetComponent(typeof(rMarketItem)) as rMarketItem;
			
			itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRefs.image);
			itemRefs.image.MakePixelPerfect();
			
			itemRefs.ItemId = item.ItemID;
			
			itemRefs.ItemType = item.ItemType;
		
			// Parenting to the grid makes the card a child that CloseTab destroys and the grid
			// lays out. Scale and position are reset after parenting, so the card starts at unit
			// scale at the grid origin.
			itemSprite.transform.parent=Singleton<cExpansions>.Instance.expansionMarketRef.grid.transform;
				
			itemSprite.transform.localScale = new Vector3(1, 1, 1);
			itemSprite.transform.localPosition = new Vector3(0,0,0);
			
			itemRefs.image.MakePixelPerfect();
			
			SetBoostItemData(itemRefs, item);
		}
		
		// Set once after all children are added, so the grid lays them out together on its next
		// update.
		Singleton<cExpansions>.Instance.expansionMarketRef.grid.repositionNow = true;
	}
	
	public void LoadExpansions()
	{
		previousGems	= Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins	= Singleton<cData>.Instance.PlayerData.Gold;
		
		Singleton<cExpansions>.Instance.expansionMarketRef.scroll.transform.localPosition	= new Vector3(-260,-20, 0);
		Singleton<cExpansions>.Instance.expansionMarketRef.scroll.clipOffset				= new Vector2(260,0);
		Singleton<cExpansions>.Instance.expansionMarketRef.grid.cellWidth					= 260;
	
		Singleton<cExpansions>.Instance.expansionMarketRef.grid.transform.localPosition 	= new Vector3(0,0,0);
		
		foreach(System.Collections.Generic.KeyValuePair<string, object> pair  in Singleton<cData>.Instance.GameData.ExpansionItems)
		{
			rMarketItem itemRefs = null;			
			mIsoObjectExt item	= (mIsoObjectExt)pair.Value;
			
			if(item.IsVip)
				continue;
			if(item.IsVisible == 0)
				continue;
			// Only expansions whose RegionID equals the current region get a card; all others are
			// passed over silently.
			if(item.RegionID == Singleton<cData>.Instance.GameData.CurrentRegion)
			{
				GameObject itemSprite = UnityEngine.Object.Instantiate(Resources.Load("marketExpansionItem")) as GameObject;
				itemRefs = itemSprite.GetComponent(typeof(rMarketItem)) as rMarketItem;
				
				itemRefs.ItemId = item.ItemID;
				itemRefs.ItemType	= item.ItemType;
				
				itemSprite.transform.parent=Singleton<cExpansions>.Instance.expansionMarketRef.grid.transform;
				itemSprite.transform.localScale = new Vector3(1, 1, 1);				
				
				itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRefs.image);
				itemRefs.image.MakePixelPerfect();
				
				SetExpansionItemData(itemRefs,item);
				itemSprite.transform.localPosition = new Vector3(0,0,0);
			}
		}
		
		Singleton<cExpansions>.Instance.expansionMarketRef.grid.repositionNow = true;	
	}
	
	public void LoadSpecials()
	{
		previousGems	= Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins	= Singleton<cData>.Instance.PlayerData.Gold;
		
		Singleton<cExpansions>.Instance.expansionMarketRef.scroll.transform.localPosition	= new Vector3(-260,-20, 0);
		Singleton<cExpansions>.Instance.expansionMarketRef.scroll.clipOffset				= new Vector2(260,0);
		Singleton<cExpansions>.Instance.expansionMarketRef.grid.cellWidth					= 450;
	
		Singleton<cExpansions>.Instance.expansionMarketRef.grid.transform.localPosition 	= new Vector3(80,0f,0);
		
		// Crates appear in the order returned by SortCratesOnDiamonds, and crates with IsVisible
		// false are skipped.
		System.Collections.Generic.List<mCrate> list = GenericHelper.SortCratesOnDiamonds(Singleton<cData>.Instance.GameData.SpecialsCrateItems);
		foreach(mCrate item in list)	
		{
			if(!item.IsVisible)
				continue;
				
			rSpecialsCrate itemRefs = null;			
			
			GameObject itemSprite = UnityEngine.Object.Instantiate(Resources.Load("specialsCrate")) as GameObject;
			
			itemSprite.transform.parent=Singleton<cExpansions>.Instance.expansionMarketRef.grid.transform;
			// Crate cards are drawn at 0.9 scale, unlike the unit scale used for boost and
			// expansion cards.
			itemSprite.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			
			itemSprite.transform.localPosition	= Vector3.zero;
			
			itemRefs							= itemSprite.GetComponent(typeof(rSpecialsCrate)) as rSpecialsCrate;
			
			itemRefs.crateImage.mainTexture		= Singleton<cCatalog>.Instance.GetCrateImage(item,false);
			
			itemRefs.crateNameLbl.text			= Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName,item.CrateName);
			itemRefs.crateCostLbl.text			= item.Gems.ToString();
			itemRefs.crate						= item;
			// Links the card's drag handler to the market scroll view, so dragging on a crate
			// scrolls the list.
			itemRefs.buttonDragScrollView.scrollView	= Singleton<cExpansions>.Instance.expansionMarketRef.scroll.GetComponent(typeof(UIScrollView)) as UIScrollView;
			
			Singleton<cLocale>.Instance.SetLabelString("KEY_BUY",itemRefs.buyLbl);
			
			// The shortage colour applies only when the crate costs more gems than the player has.
			// For example, a 50-gem crate with 50 gems owned stays white.
			if(item.Gems	>	Singleton<cData>.Instance.PlayerData.Gems)
			{
				GenericHelper.SetLessCurrencyTextColor(itemRefs.crateCostLbl);
			}
			else
			{
				itemRefs.crateCostLbl.color	= Color.white;
			}
		}
		
		Singleton<cExpansions>.Instance.expansionMarketRef.grid.repositionNow = true;	
	}

	#endregion
	
	#region private methods
	
	/// <summary>
	/// Fills a boost card. Below UnlockLevel the card shows the locked state at 0.6 alpha with the
	/// required level. Otherwise it shows the pack size and the owned count for boost codes 2, 3
	/// and 4. It also shows either a coin price or a gem price.
	/// </summary>
	void SetBoostItemData(rMarketItem itemRefs, mIsoObjectExt item)
	{
		
		itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName,item.ItemName);
		
		itemRefs.description.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualShortDesc,item.ShortDesc);
		if(Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel)
		{
			NGUITools.SetActive(itemRefs.unlockedState, false);
			NGUITools.SetActive(itemRefs.lockedState, true);
			Singleton<cLocale>.Instance.SetLabelString("KEY_REQUIRES", itemRefs.unlockLevelRequiresLabel);	
			Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL", itemRefs.unlockLevel);	
			
			itemRefs.unlockLevelCount.text = item.UnlockLevel.ToString();
			itemRefs.isLocked = true;
			itemRefs.image.alpha = .6f;
		}
				
		else
		{
			itemRefs.image.alpha = 1;
			NGUITools.SetActive(itemRefs.unlockedState, true);
			NGUITools.SetActive(itemRefs.lockedState, false);
			// Coin, diamond and owned-count widgets start hidden and are turned back on below only
			// when there is something to show.
			NGUITools.SetActive(itemRefs.coins, false);
            NGUITools.SetActive(itemRefs.diamonds, false);
			NGUITools.SetActive(itemRefs.ownedItems, false);
			itemRefs.isLocked = false;
			
			// KEY_PACK_OF_QTY is formatted with FMT_QUANTITY set to BoostCount; for example, a
			// BoostCount of 5 fills in 5.
			System.Collections.Generic.Dictionary<string,string> dic = new System.Collections.Generic.Dictionary<string,string>();
			dic.Add("FMT_QUANTITY",item.BoostCount.ToString());
			itemRefs.boostCount.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_PACK_OF_QTY",dic);
			Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED",itemRefs.ownedText);
			
			// Each boost code maps to one owned-count object, and the owned widget stays hidden
			// when that count is 0.
			if(item.BoostCode == 2 && Singleton<cData>.Instance.GameData.ReGrowthBoostObject.OwnedCount > 0)
			{
				NGUITools.SetActive(itemRefs.ownedItems, true);
				itemRefs.ownedCount.text = Singleton<cData>.Instance.GameData.ReGrowthBoostObject.OwnedCount.ToString();
			}
			else if(item.BoostCode == 3 && Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount > 0)
			{
				NGUITools.SetActive(itemRefs.ownedItems, true);
				itemRefs.ownedCount.text = Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount.ToString();
			}
			else if(item.BoostCode == 4 && Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount > 0)
			{
				NGUITools.SetActive(itemRefs.ownedItems, true);
				itemRefs.ownedCount.text = Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount.ToString();
			}
			
			// When Coins is above 0 the coin price is shown and any Diamonds value is not.
			if(item.Coins > 0)
			{
				NGUITools.SetActive(itemRefs.coins, true);
				itemRefs.coinsCount.text = item.Coins.ToString();
			}
            else if(item.Diamonds > 0)
			{
				NGUITools.SetActive(itemRefs.diamonds, true);
				itemRefs.diamondsCount.text = item.Diamonds.ToString();
				if(item.Diamonds	>	Singleton<cData>.Instance.PlayerData.Gems)
				{
					GenericHelper.SetLessCurrencyTextColor(itemRefs.diamondsCount);
				}
				else
				{
					itemRefs.diamondsCount.color	= Color.white;
				}
			}
		}
		
		
	}

	/// <summary>
	/// Fills an expansion card with the same locked or unlocked layout as a boost, but with no pack
	/// count. An unlocked expansion also gets a sold-out overlay and isLocked once the player's
	/// item counter for its ID is above 0.
	/// </summary>
	void SetExpansionItemData(rMarketItem itemRefs, mIsoObjectExt item)
	{
		
		itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName,item.ItemName);
		
		itemRefs.description.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualShortDesc,item.ShortDesc);
		
		// The sold overlay and the pack count come with the shared prefab, so both are hidden up
		// front.
		NGUITools.SetActive(itemRefs.sold, false);
		NGUITools.SetActive(itemRefs.boostCount.gameObject, false);	
		
		if(Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel)
		{
			NGUITools.SetActive(itemRefs.unlockedState, false);
			NGUITools.SetActive(itemRefs.lockedState, true);
			Singleton<cLocale>.Instance.SetLabelString("KEY_REQUIRES", itemRefs.unlockLevelRequiresLabel);	
			Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL", itemRefs.unlockLevel);	
			
			itemRefs.unlockLevelCount.text = item.UnlockLevel.ToString();
			itemRefs.isLocked = true;
			itemRefs.image.alpha = .6f;
		}
				
		else
		{
			itemRefs.image.alpha = 1;
			NGUITools.SetActive(itemRefs.unlockedState, true);
			NGUITools.SetActive(itemRefs.lockedState, false);
			NGUITools.SetActive(itemRefs.coins, false);
            NGUITools.SetActive(itemRefs.diamonds, false);
			NGUITools.SetActive(itemRefs.ownedItems, false);
			itemRefs.isLocked = false;
			
			Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED",itemRefs.ownedText);
			
			if(item.Coins > 0)
			{
				NGUITools.SetActive(itemRefs.coins, true);
				itemRefs.coinsCount.text = item.Coins.ToString();
				
				// Coins count as short only when the price exceeds both Gold and BankCoins. For
				// example, a price of 500 with 300 gold and 800 bank coins stays white.
				if(item.Coins	>	Singleton<cData>.Instance.PlayerData.Gold && item.Coins	>	Singleton<cData>.Instance.PlayerData.BankCoins)
				{
					GenericHelper.SetLessCurrencyTextColor(itemRefs.coinsCount);
				}
				else
				{
					itemRefs.coinsCount.color	= Color.white;
				}
			}
            else if(item.Diamonds > 0)
			{
				NGUITools.SetActive(itemRefs.diamonds, true);
				itemRefs.diamondsCount.text = item.Diamonds.ToString();
				
				if(item.Diamonds	>	Singleton<cData>.Instance.PlayerData.Gems)
				{
					GenericHelper.SetLessCurrencyTextColor(itemRefs.diamondsCount);
				}
				else
				{
					itemRefs.diamondsCount.color	= Color.white;
				}
			}
			
			// A counter above 0 shows the sold-out overlay and sets isLocked, even though the card
			// still shows its price.
			if(Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID) > 0)
			{
				NGUITools.SetActive(itemRefs.sold, true);
				Singleton<cLocale>.Instance.SetLabelString("KEY_SOLD_OUT",itemRefs.soldLbl);
				itemRefs.isLocked = true;
			}
		}
	}

	#endregion
	
	/// <summary>
	/// Hides the expansion menu and releases the blocker a frame later. Grid items are left in
	/// place, so EnableExpansionView shows the same grid again.
	/// </summary>
	public void DisableExpansionView()
	{
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.expansionMenu, false);	
	}
	
	public void EnableExpansionView()
	{
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.menuBlocker, true);	
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.expansionMenu, true);	
	}
	
	/// <summary>
	/// Rebuilds the boosts grid in place and leaves cExpansions.currentTab unchanged.
	/// </summary>
	public void ReloadBoosts()
	{
		CloseTab();
		LoadBoosts();
	}
	
	/// <summary>
	/// Recolours prices already on screen by parsing them back out of their cost labels. Crates are
	/// checked against gems only; market items are checked against gold, bank coins and gems.
	/// </summary>
	private void RefreshItemsCosts()
	{
		if(previousGems == Singleton<cData>.Instance.PlayerData.Gems && previousCoins	==	Singleton<cData>.Instance.PlayerData.Gold)
			return;
		
		int coins		= 0;
		int gems		= 0;
		
		previousGems	= Singleton<cData>.Instance.PlayerData.Gems;
		previousCoins	= Singleton<cData>.Instance.PlayerData.Gold;
		
		// Crates and market cards are different prefab components, so the tab decides which
		// component type is searched for.
		if(Singleton<cExpansions>.Instance.currentTab == cExpansions.CurrentTab.specials)
		{
			foreach(rSpecialsCrate itemRefs in Singleton<cExpansions>.Instance.expansionMarketRef.grid.GetComponentsInChildren<rSpecialsCrate>())
			{
				gems		= GenericHelper.IntValue(itemRefs.crateCostLbl.text);
				
				if(gems	>	Singleton<cData>.Instance.PlayerData.Gems)
				{
					GenericHelper.SetLessCurrencyTextColor(itemRefs.crateCostLbl);
				}
				else
				{
					itemRefs.crateCostLbl.color		= Color.white;
				}
			}
			
			return;
		}
		
		foreach(rMarketItem itemRefs in Singleton<cExpansions>.Instance.expansionMarketRef.grid.GetComponentsInChildren<rMarketItem>())
		{
			coins		= GenericHelper.IntValue(itemRefs.coinsCount.text);
			gems		= GenericHelper.IntValue(itemRefs.diamondsCount.text);
			
			// The greater-than-zero checks keep an unused price label, which reads as 0, in white.
			if(coins > 0 && coins	>	Singleton<cData>.Instance.PlayerData.Gold && coins	>	Singleton<cData>.Instance.PlayerData.BankCoins)
			{
				GenericHelper.SetLessCurrencyTextColor(itemRefs.coinsCount);
			}
			else
			{
				itemRefs.coinsCount.color	= Color.white;
			}
			
			if(gems > 0 && gems	>	Singleton<cData>.Instance.PlayerData.Gems)
			{
				GenericHelper.SetLessCurrencyTextColor(itemRefs.diamondsCount);
			}
			else
			{
				itemRefs.diamondsCount.color	= Color.white;
			}
		}
	}
	
	
	public enum CurrentTab
	{
		None,
		boosts,
		expansions,
		specials,
	}
}
