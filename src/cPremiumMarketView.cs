/*
 * Runs the premium market dialog, which has a gems tab of six in-app store packs and a gold tab of
 * six offers that cost gems. Open creates the prefab once, guarded by isOpen, and pushes it with
 * Close as its callback. It then fills all twelve entries from GameData, shows the player's
 * balances and selects a tab. Buy sends the tapped entry either to a server gold exchange or to an
 * in-app purchase and records which item is in flight. PurchaseSuccessDialog uses that record to
 * word its message, and Close resets the open flag and the tab.
 */
using UnityEngine;
using System.Collections.Generic;
using Debug = DebugUtility.Debug;

public class cPremiumMarketView : Singleton<cPremiumMarketView>
{
	
	/// <summary>
	/// Component on the open prefab; it is null while the market is closed, so every method that
	/// touches it needs Open first.
	/// </summary>
	private rPremiumMarket rPremiumMarket;
	/// <summary>
	/// Set by Open and cleared by Close so that a second Open doesn't create another instance.
	/// </summary>
	public bool isOpen;
	/// <summary>
	/// Offers being bought; Open clears both. PurchaseSuccessDialog checks purchasingStoreItem
	/// first.
	/// </summary>
	public mIsoObjectExt purchasingLaunderingItem;
	public mStoreItem purchasingStoreItem;
	
	/// <summary>
	/// Starts as None and is reset to None by Close. Otherwise the early return in the tab handlers
	/// would skip setting up the first tab after reopening.
	/// </summary>
	private Tab selectedTab;
	
	public enum Tab
    {
        None,
        Gems,
        Gold
    }
	
	
	/// <summary>
	/// A call while already open ignores type and only switches to the gems tab, and only if gold
	/// is showing.
	/// </summary>
	public void Open(Tab type = Tab.Gems)
	{
		if (isOpen)
		{
			SwitchToGemsTabs();
			return;
		}
		isOpen = true;
		
		purchasingLaunderingItem = null;
		purchasingStoreItem = null;
		
		
		GameObject dialog = GameObject.Instantiate(Resources.Load("PremiumMarketPrefab")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, Close);

		dialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		
		rPremiumMarket = dialog.GetComponent<rPremiumMarket>();

		// Order matters: entries and balances are filled before a tab is shown. At least six
		// StoreItems and six LaunderingItems must exist.
		Initialize();
		UpdateUserData();
		
		// Any type other than Gems, including None, opens on the gold tab.
		if (type == Tab.Gems)
		{
			GemsTabClicked();
		}
		else
		{
			GoldTabClicked();	
		}
	}
	
	public void Initialize()
	{
		// Diamonds
		InitGemItem(rPremiumMarket.gemsItem1, Singleton<cData>.Instance.GameData.StoreItems[0]);
		InitGemItem(rPremiumMarket.gemsItem2, Singleton<cData>.Instance.GameData.StoreItems[1]);
		InitGemItem(rPremiumMarket.gemsItem3, Singleton<cData>.Instance.GameData.StoreItems[2]);
		InitGemItem(rPremiumMarket.gemsItem4, Singleton<cData>.Instance.GameData.StoreItems[3]);
		InitGemItem(rPremiumMarket.gemsItem5, Singleton<cData>.Instance.GameData.StoreItems[4]);
		InitGemItem(rPremiumMarket.gemsItem6, Singleton<cData>.Instance.GameData.StoreItems[5]);
		
		
		InitGoldItem(rPremiumMarket.goldItem1, Singleton<cData>.Instance.GameData.LaunderingItems[0]);
		InitGoldItem(rPremiumMarket.goldItem2, Singleton<cData>.Instance.GameData.LaunderingItems[1]);
		InitGoldItem(rPremiumMarket.goldItem3, Singleton<cData>.Instance.GameData.LaunderingItems[2]);
		InitGoldItem(rPremiumMarket.goldItem4, Singleton<cData>.Instance.GameData.LaunderingItems[3]);
		InitGoldItem(rPremiumMarket.goldItem5, Singleton<cData>.Instance.GameData.LaunderingItems[4]);
		InitGoldItem(rPremiumMarket.goldItem6, Singleton<cData>.Instance.GameData.LaunderingItems[5]);
		
		
    }	
	
	
	private void SwitchToGemsTabs()
	{
		if ( selectedTab == Tab.Gold)
		{
			GemsTabClicked();
		}
	}
	
	/// <summary>
	/// Fills a gold offer: its price is shown in gems (Diamonds) and its value in coins. The offer
	/// is stored on the entry so Buy can read it back.
	/// </summary>
	public void InitGoldItem(GameObject item, mIsoObjectExt launderingItem)
	{
		rPremiumItem script = item.GetComponent<rPremiumItem>();

            string itemName = Singleton<cLocale>.Instance.
			GetLocalizedDynamicString(launderingItem.MultiLingualItemName, launderingItem.ItemName);
		
		script.itemName.text = itemName;
		Dictionary<string, string> parameter = new Dictionary<string, string>();
		parameter.Add("FMT_AMOUNT", launderingItem.Diamonds.ToString());
		script.itemLocalisedPrice.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_AMOUNT_GEMS",parameter);
		
		script.launderingItem = launderingItem;
		
		Dictionary<string, string> valueParameter = new Dictionary<string, string>();
		valueParameter.Add("FMT_AMOUNT", launderingItem.Coins.ToString());
		script.itemValue.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_AMOUNT_GOLD",valueParameter);
		
		
		script.itemImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(launderingItem, script.itemImage);
		script.itemImage.MakePixelPerfect();
	}
	
	/// <summary>
	/// Fills a gem pack: the price string comes from the in-app helper and the value is the pack's
	/// gem count. The pack is stored on the entry for Buy.
	/// </summary>
	public void InitGemItem(GameObject item, mStoreItem storeItem)
	{
		rPremiumItem script = item.GetComponent<rPremiumItem>();
		
		script.itemName.text = storeItem.Name;
		script.itemLocalisedPrice.text = Singleton<cInappHelper>.Instance.GetLocalisedItemPrice(storeItem);
		
		
		script.storeItem = storeItem;
		
		Dictionary<string, string> valueParameter = new Dictionary<string, string>();
		valueParameter.Add("FMT_AMOUNT", storeItem.Diamonds.ToString());
		script.itemValue.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_AMOUNT_GEMS",valueParameter);
		
		script.itemImage.mainTexture = Singleton<cCatalog>.Instance.GetInappImage(storeItem.ImageDic);
		script.itemImage.MakePixelPerfect();
		
		
		// Sale tag is shown for any positive discount, e.g. 20 shows it and 0 hides it.
		if (storeItem.DiscountedPercentage > 0)
		{
			script.saleTag.SetActive(true);
		}else
		{
			script.saleTag.SetActive(false);
		}
	}
	
	public void Localise()
	{
	}

	/// <summary>
	/// Reads the current balances; calling it again refreshes the labels while the market is open.
	/// </summary>
	public void UpdateUserData()
	{
		rPremiumMarket.userGemsLbl.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
		rPremiumMarket.userGoldLbl.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
	}	
	
	public void GemsTabClicked()
	{
		
		// Clicking the already-selected tab does nothing.
		if (selectedTab == Tab.Gems)
		{
			return;
		}
		
		selectedTab = Tab.Gems;
		
		rPremiumMarket.GoldMarket.SetActive(false);
		rPremiumMarket.GemsMarket.SetActive(true);
		
		// The coins graphic over the character is shown only on the gold tab.
		rPremiumMarket.coinsOverCharacter.SetActive(false);
		
		GenericHelper.SelectTab(rPremiumMarket.gemsTab, rPremiumMarket.gemsTabLbl);
		GenericHelper.UnSelectTab(rPremiumMarket.goldTab, rPremiumMarket.goldTabLbl);
	}
	
	public void GoldTabClicked()
	{
		
		if (selectedTab == Tab.Gold)
		{
			return;
		}
		
		selectedTab = Tab.Gold;
		
		rPremiumMarket.GoldMarket.SetActive(true);
		rPremiumMarket.GemsMarket.SetActive(false);
		
		rPremiumMarket.coinsOverCharacter.SetActive(true);
		
		
		
		GenericHelper.SelectTab(rPremiumMarket.goldTab, rPremiumMarket.goldTabLbl);
		GenericHelper.UnSelectTab(rPremiumMarket.gemsTab, rPremiumMarket.gemsTabLbl);
	}	
	
	
	/// <summary>
	/// Handles a tap on an entry; the selected tab decides whether the entry's launderingItem or
	/// storeItem is used.
	/// </summary>
	public void Buy(GameObject item)
	{
		
		// Purchase info in the in-app helper is reset before either path runs.
		Singleton<cInappHelper>.Instance.ResetPurchasingProdInfo();
		rPremiumItem script = item.GetComponent<rPremiumItem>();
		
		if (selectedTab == Tab.Gold)
		{
			// The player needs at least the offer's gem cost. With 50 gems, an offer costing 40
			// goes to the server and one costing 60 shows the need-gems dialog.
			if (Singleton<cData>.Instance.PlayerData.Gems >= script.launderingItem.Diamonds)
			{
				purchasingLaunderingItem = script.launderingItem;
				// A gem pack chosen earlier in this market is not what the success dialog tells of.
				purchasingStoreItem = null;

                Singleton<cPremiumMarketServer>.Instance.DoLaundering(script.launderingItem.ItemID.ToString());
			}else
			{
				Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg();
			}
			
			return;	
		}
		
		/// For testing purpose... bypass the real purchase ...	
		if (Singleton<cDevFunctionalityPanel>.Instance.debugMode)
		{
			Singleton<cInappHelper>.Instance.AddPendingPurchase("e.PurchasedItem.Id","e.Receipt","e.TransactionId");
			Singleton<cInAppServer>.Instance.PurchaseItem(string.Empty,string.Empty,string.Empty,true);

			return;
		}

		// A loader is shown before the store purchase starts. The pack and its product group are
		// recorded, and the prefs saved, before Purchase is called.
		Singleton<SNSLoader>.Instance.Show();
		Debug.Log("purchase btn clik :");
		purchasingStoreItem = script.storeItem;
		
		Singleton<cPlayerPrefs>.Instance.PurchasingProductInfo = script.storeItem.ProductGroup;
		
		Singleton<cPlayerPrefs>.Instance.SavePrefs();
		
        Singleton<cInappHelper>.Instance.Purchase(script.storeItem.ProductID);
		
	}
	
	/// <summary>
	/// Builds the success message from the pack's gems or the offer's coins, falling back to a
	/// fixed text if neither is set. Pressing OK runs the VIP tier-up check.
	/// </summary>
	public void PurchaseSuccessDialog()
	{
		string text = "Successfuly Purchased";	
		if (purchasingStoreItem != null)
		{
			Dictionary<string, string> parameter = new Dictionary<string, string>();
			parameter.Add("FMT_PURCHASED_ITEM",
			              purchasingStoreItem.Diamonds.ToString());
			text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_PURCHASED_GEMS",parameter);
        }else if (purchasingLaunderingItem != null)
		{
			Dictionary<string, string> parameter = new Dictionary<string, string>();
			parameter.Add("FMT_PURCHASED_ITEM",
			              purchasingLaunderingItem.Coins.ToString());			   
			text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_PURCHASED_GOLD",parameter);	   
		}
		string title = Singleton<cLocale>.Instance.GetString("KEY_PURCHASE_COMPLETED");
        Singleton<cCommonDialog>.Instance.ShowText(title, text, cCommonDialog.dialogButtonType.Ok,CheckAndShowTierUpDialog);			
	}
	
	public void CheckAndShowTierUpDialog()
    {
        Singleton<cVipTierUpDialog>.Instance.CheckAndShowTierUpDialog();
    }
	
	public void PurchaseFailDialog()
	{
		// The failure dialog has a title but an empty body.
		string title = Singleton<cLocale>.Instance.GetString("KEY_SORRY");		
		
		string text = string.Empty;
        Singleton<cCommonDialog>.Instance.ShowText(title, text, cCommonDialog.dialogButtonType.Ok,null);			
		
	}
	
	public void Close()
	{
		// Clears the flag and tab before destroying the dialog, then frees memory once the prefab
		// is gone.
		isOpen = false;
		selectedTab = Tab.None;
		Destroy(rPremiumMarket.gameObject);
		rPremiumMarket = null;
		
		
		GenericHelper.FreeMemory();
		
	}
	
	

}
