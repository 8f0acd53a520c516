/*
 * Builds the crate detail dialog, sends crate and hero purchase requests, and drives the VIP
 * dialog's tabs and tier list. cSpecialsDetailView.Open creates the dialog, fills its labels, then
 * fills four rarity sections from the crate's six item ids each; each cell's eSpecialsCrateItem
 * passes its item model to cCrateItemInfo when clicked. cSpecialsServer and cHeroPurchaseServer
 * each build a GET path from the player's UniqueId and ids, and apply the response only when field
 * i8 equals "5005"; a hero purchase then reopens the VIP market through cVip. cVip keeps
 * currentTab, closing the old tab before opening the next, and cVipDetailView builds one row per
 * VIP tier showing up to two reward badges. Shared state lives in singletons, mainly cData's
 * PlayerData and GameData.
 */
using System.Collections.Generic;
using UnityEngine;

public class cSpecialsDetailView : Singleton<cSpecialsDetailView>
{
	#region PRIVATE_MEMBER_VARIABLES

	/// <summary>
	/// Used both to step each cell down and to size the section background, e.g. 3 cells give a
	/// background height of 3*175+90 = 615.
	/// </summary>
	private const int cellHeight = 175;
	/// <summary>
	/// Each Load*Items method sets this before calling LoadItems, which reads it to tell whether it
	/// is filling the legendary section.
	/// </summary>
	private ItemsType itemsType = ItemsType.none;
	private mCrate crate;
	private UIScrollView verticleScroll;

	/// <summary>
	/// Only lagendary changes LoadItems' behaviour; the other values just name the section being
	/// filled.
	/// </summary>
	public enum ItemsType
	{
		none,
		uncommon,
		epic,
		rare,
		lagendary
	}

	#endregion
	//--------------------------------------
	#region PUBLIC_MEMBER_VARIABLES

	public rSpecialsCratesDetail refs;
	/// <summary>
	/// True from Open until Close.
	/// </summary>
	public bool isOpen = false;

	#endregion
	//--------------------------------------
	#region SINGLETON
	
	protected cSpecialsDetailView() { }
	
	#endregion
	//--------------------------------------
	#region METHODS

	public void Open (mCrate crateInfo)
	{
		isOpen = true;
		// The loader stays up while the whole setup runs, and is hidden at the end of Open.
		Singleton<SNSLoader>.Instance.Show ();

		// The dialog comes from the "specialsCrateDetail" resource; pushing it on the view stack
		// routes a back action to CSpecials.CloseDetailedView rather than to Close here.
		GameObject dlg = Instantiate (Resources.Load ("specialsCrateDetail")) as GameObject;
		Singleton<cViewStack>.Instance.PushView (dlg, Singleton<CSpecials>.Instance.CloseDetailedView);
		// Parented under the HUD camera with local position and scale reset, so the dialog sits at
		// the camera origin at unit scale.
		dlg.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		dlg.transform.localPosition = Vector3.zero;
		dlg.transform.localScale = Vector3.one;

		// Init, the Load*Items methods and RefreshLabels all read crate and refs, so both must be
		// set before Init runs.
		crate = crateInfo;
		Singleton<CSpecials>.Instance.currentCrate = crate;
		refs = dlg.GetComponent<rSpecialsCratesDetail> ();
		refs.bgCardImage.mainTexture = Singleton<cCatalog>.Instance.GetCrateImage (crate, false);
		refs.btnCostLbl.text = crate.Gems.ToString ();
	
		// Strict comparison: a 50-gem crate with 40 gems uses the less-currency colour, while
		// exactly 50 gems stays white. RefreshLabels repeats this check.
		if(crate.Gems > Singleton<cData>.Instance.PlayerData.Gems)
		{
			GenericHelper.SetLessCurrencyTextColor(refs.btnCostLbl);
		}
		else
		{
			refs.btnCostLbl.color = Color.white;
		}
		Init ();
		
		// The expansion view stays disabled while this dialog is open; Close enables it again.
		Singleton<cExpansions>.Instance.DisableExpansionView ();
		// The sections fill in a fixed order, with legendary last, so any repositioning LoadItems
		// does for legendary items happens after the other sections are built.
		LoadUncommonItems ();
		LoadEpicItems ();
		LoadRareItems ();
		LoadLegendaryItems ();
		
		// Close sets currentUI back to expansionsMarket.
		Singleton<cData>.Instance.GameData.currentUI = mGameData.UI.specialsMarket;
		
		Singleton<SNSLoader>.Instance.Hide ();
	}

	/// <summary>
	/// Writes current gold and gems, and the localized button, bonus, chance and title labels, then
	/// the crate's probabilities.
	/// </summary>
	private void Init()
	{
		refs.coinsLbl.text = Singleton<cData>.Instance.PlayerData.Gold.ToString ();
		refs.gemsLbl.text = Singleton<cData>.Instance.PlayerData.Gems.ToString ();
		
		Singleton<cLocale>.Instance.SetLabelString ("KEY_BUY", refs.buyLbl);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_BONUS", refs.bonusLbl);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_CHANCE", refs.uncommonChanceLbl);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_CHANCE", refs.epicChanceLbl);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_CHANCE", refs.legendaryChanceLbl);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_CHANCE", refs.rareChanceLbl);
		
		Singleton<cLocale>.Instance.SetLabelString ("KEY_UNCOMMON", refs.uncommonTitle);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_EPIC", refs.epicTitle);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_LEGENDARY", refs.legendaryTitle);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_RARE", refs.rareTitle);
		
		// Each probability is shown as the number plus " %", e.g. 12 becomes "12 %".
		refs.epicPercetageLbl.text = crate.ProbabilityEpic.ToString () + " %";
		refs.rarePercetageLbl.text = crate.ProbabilityRare.ToString () + " %";
		refs.legendaryPercetageLbl.text = crate.ProbabilityLegendary.ToString () + " %";
	}

	private void LoadUncommonItems()
	{
		// Six fixed slots per rarity; LoadItems skips any id of zero or below, so an unused slot
		// can hold 0.
		int[] items = {crate.UncommonItem1, crate.UncommonItem2, crate.UncommonItem3, crate.UncommonItem4, crate.UncommonItem5, crate.UncommonItem6};
		
		itemsType = ItemsType.uncommon;
		LoadItems (items, refs.uncommonItems, refs.uncommonBg);
	}

	private void LoadEpicItems()
	{
		int[] items = {crate.EpicItem1, crate.EpicItem2, crate.EpicItem3, crate.EpicItem4, crate.EpicItem5, crate.EpicItem6};
		
		itemsType = ItemsType.epic;
		LoadItems (items, refs.epicItems, refs.epicBg);
	}

	private void LoadRareItems()
	{
		int[] items = {crate.RareItem1,crate.RareItem2, crate.RareItem3, crate.RareItem4, crate.RareItem5, crate.RareItem6};
	
		itemsType = ItemsType.rare;
		LoadItems (items, refs.rareItems, refs.rareBg);
	}

	private void LoadLegendaryItems()
	{
		int[] items = {crate.LegendaryItem1, crate.LegendaryItem2, crate.LegendaryItem3, crate.LegendaryItem4, crate.LegendaryItem5, crate.LegendaryItem6};
		
		itemsType = ItemsType.lagendary;
		LoadItems (items, refs.legendaryItems, refs.legendaryBg);
	}
	
	/// <summary>
	/// Lays out one cell per positive id, starting at y = -25 and stepping down by cellHeight. For
	/// ids {5,0,7,0,0,0}, cells land at -25 and -200, count is 2 and the background height becomes
	/// 2*175+90 = 440. A section with no positive ids is hidden.
	/// </summary>
	private void LoadItems(int[] items, GameObject parent, UISprite bg)
	{
		float posY = -25;
		int count = 0;
		bool hasSpecialItem = false;
		
		foreach(int id in items)
		{
			if(id > 0)
			{
				// Set by any positive id while filling the legendary section, before the catalog
				// lookup.
				if(itemsType == ItemsType.lagendary) hasSpecialItem = true;
			
				// The model is built from the catalog entry keyed by the id's string form in
				// LiveCatalogDictionary.
				mIsoObjectExt data = new mIsoObjectExt(GenericHelper.GetDictionary(id.ToString(), Singleton<cData>.Instance.GameData.LiveCatalogDictionary), id);
				if(data != null)
				{
					GameObject go = Instantiate (Resources.Load("crateItem")) as GameObject;
					// The section is activated each time a cell is added, so it shows once it
					// holds at least one cell.
					NGUITools.SetActive(parent,true);
					go.transform.parent = parent.transform;
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = new Vector3(0,posY,0);
					posY -= cellHeight;
					count++;
				
				
					UIDragScrollView dragScrollView = go.GetComponent<UIDragScrollView>();
					// Binding the cell to the dialog's scroll view lets a drag that starts on a
					// cell scroll the whole list.
					dragScrollView.scrollView = refs.scroll;
					
					rSpecialsCrateItem cellRefs = go.GetComponent<rSpecialsCrateItem>();
					cellRefs.attackLbl.text = data.Attack.ToString();
					cellRefs.defenceLbl.text = data.Defense.ToString();
					cellRefs.nameLbl.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(data.MultiLingualItemName, data.ItemName);
					// The owned count is read from the player's item counter using the model's
					// ItemID.
					data.OwnedCount = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(data.ItemID);
					// A negative Reputation is clamped to zero on the model stored in the cell.
					if(data.Reputation < 0)
						data.Reputation = 0;
					
					// eSpecialsCrateItem.OnClick hands this model to cCrateItemInfo.Open.
					cellRefs.item = data;
					cellRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(data, cellRefs.image);
					cellRefs.image.MakePixelPerfect();
					// The image is first made pixel perfect, then scaled by the factor
					// GetImageScale computes from 90, 160 and the texture's width and height.
					cellRefs.image.transform.localScale *= GenericHelper.GetImageScale(90, 160, cellRefs.image.mainTexture.width, cellRefs.image.mainTexture.height, true);
				}
			}
		}
		
		if(count == 0)
			NGUITools.SetActive(parent,false);
		else
		{
			// The 90 adds to the height of the cells themselves.
			bg.height = (count*cellHeight)+90;
		}
		
		// Only the legendary section can set this, and it moves the item list and bonus group to
		// fixed positions.
		if(hasSpecialItem)
		{
			refs.itemsList.localPosition = Vector3.zero;
			refs.bonusGrp.localPosition = new Vector3(-170,0,0);
		}
	}

	/// <summary>
	/// Destroys the dialog root, restores the expansion view and currentUI, then drops the
	/// references. RefreshLabels must not be called after this, since it dereferences refs and
	/// crate.
	/// </summary>
	public void Close()
	{
		isOpen = false;
		Destroy(refs.gameObject);
		Singleton<cExpansions>.Instance.EnableExpansionView();
		Singleton<cData>.Instance.GameData.currentUI = mGameData.UI.expansionsMarket;
		
		refs = null;
		crate = null;
		verticleScroll = null;
	}

	/// <summary>
	/// Re-reads gold and gems and re-applies the cost colour. It needs refs and crate, so it is
	/// only valid between Open and Close.
	/// </summary>
	public void RefreshLabels()
	{
		refs.coinsLbl.text = Singleton<cData>.Instance.PlayerData.Gold.ToString ();
		refs.gemsLbl.text = Singleton<cData>.Instance.PlayerData.Gems.ToString ();
		
		if(crate.Gems > Singleton<cData>.Instance.PlayerData.Gems)
		{
			GenericHelper.SetLessCurrencyTextColor(refs.btnCostLbl);
		}
		else
		{
			refs.btnCostLbl.color = Color.white;
		}
	}

	#endregion
}
public class cSpecialsServer : Singleton<cSpecialsServer>
{
	// --------------------------------------
	#region PRIVATE_MEMBER_VARIABLES
	
	private const string PURCHASE_CRATE_URL_STRING = "dpct/f/";
	#endregion
	
	// --------------------------------------
	#region PUBLIC_MEMBER_VARIABLES
	#endregion
	
	// --------------------------------------
	#region SINGLETON
	
	protected cSpecialsServer() { }
	
	#endregion
	
	// --------------------------------------
	#region METHODS
	
	public void PurchaseCrate(mCrate crate)
	{
		// Hidden again in both PurchaseCrateSuccess and PurchaseCrateFailed.
		Singleton<SNSLoader>.Instance.Show ();
		
		mTransaction transaction = new mTransaction ();
		// The TransactionID goes into the path. PurchaseCrateSuccess looks the transaction up
		// again in GameData.TransactionDict by the id returned in field i55.
		transaction = transaction.PrepareCrateTransaction (crate);
		
		string url = PURCHASE_CRATE_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + crate.CrateId + "/" + transaction.TransactionID;
		Singleton<cServer>.Instance.SendGetRequest (url, PurchaseCrateSuccess, PurchaseCrateFailed, kServer.REQUEST_TYPE.None, false);
	}
	
	/// <summary>
	/// Gets the crate from the stored transaction, and passes it with the response to CSpecials
	/// only when i8 is "5005". The loader is hidden in every case.
	/// </summary>
	public void PurchaseCrateSuccess(Dictionary<string,object> responseDict)
	{
		mTransaction transaction = new mTransaction ();
		int txId = GenericHelper.GetInt ("i55", responseDict);
		transaction = (mTransaction)GenericHelper.GetValue <int, object>(Singleton<cData>.Instance.GameData.TransactionDict, txId);
		mCrate crate = transaction.CrateData;
		
		string cheatType = GenericHelper.GetString ("i8", responseDict);
		
		// The null check comes first, so a response without i8 skips completion instead of calling
		// Equals on null.
		if (cheatType != null && cheatType.Equals("5005"))
		{
			Singleton<CSpecials>.Instance.CratePurhcaseComplete(crate, responseDict);
	    }
		Singleton<SNSLoader>.Instance.Hide ();
	}
	
	/// <summary>
	/// On failure, the only action is hiding the loader.
	/// </summary>
	public void PurchaseCrateFailed()
	{
		Singleton<SNSLoader>.Instance.Hide ();
	}
	
	#endregion
}
/// <summary>
/// Holds the label and image references for the item info dialog.
/// </summary>
public class rCrateItemInfo : MonoBehaviour 
{
	public UILabel itemName;
	public UILabel attackCount;
	public UILabel attackLbl;
	public UILabel defenceCount;
	public UILabel defenceLbl;
	public UILabel ownedCount;
	public UILabel ownedLbl;	
	public UILabel okLbl;
	
	public UITexture image;
}
/// <summary>
/// Holds the references for the item purchase dialog, with a separate set of labels and image for
/// the bonus item.
/// </summary>
public class rCrateItemPurchaseDlg : MonoBehaviour 
{
	public UILabel title;
	public UILabel okBtnLbl;
	
	public UILabel name;
	public UILabel attackCount;
	public UILabel defenceCount;
	public UILabel ownedCount;
	public UITexture image;
	
	public UILabel nameBonus;
	public UILabel attackCountBonus;
	public UILabel defenceCountBonus;
	public UILabel ownedCountBonus;
	public UITexture imageBonus;
	
	public GameObject glow;
}
/// <summary>
/// Holds the references for one crate item cell. item is filled by cSpecialsDetailView.LoadItems.
/// </summary>
public class rSpecialsCrateItem : MonoBehaviour 
{
	public UILabel nameLbl;
	public UILabel attackLbl;
	public UILabel defenceLbl;
	public UITexture image;
	public mIsoObjectExt item;
}
/// <summary>
/// Holds the references for the crate detail dialog, with a container, background, chance label,
/// percentage label and title for each of the four rarities.
/// </summary>
public class rSpecialsCratesDetail : MonoBehaviour 
{
	public UILabel coinsLbl;
	public UILabel gemsLbl;
	public UITexture bgCardImage;
	public UILabel buyLbl;
	public UILabel buyGemsLbl;
	public UILabel bonusLbl;
	public UILabel btnCostLbl;
	
	public UIGrid mainGrid;
	public UIScrollView scroll;
	
	/// <summary>
	/// itemsList and bonusGrp are moved to fixed positions when the legendary section has items.
	/// </summary>
	public Transform itemsList;
	public Transform bonusGrp;
	
	public GameObject uncommonItems;
	public UISprite uncommonBg;
	public UILabel uncommonChanceLbl;
	public UILabel uncommonPercetageLbl;
	public UILabel uncommonTitle;
	
	public GameObject epicItems;
	public UISprite epicBg;
	public UILabel epicChanceLbl;
	public UILabel epicPercetageLbl;
	public UILabel epicTitle;
	
	public GameObject rareItems;
	public UISprite rareBg;
	public UILabel rareChanceLbl;
	public UILabel rarePercetageLbl;
	public UILabel rareTitle;
	
	public GameObject legendaryItems;
	public UISprite legendaryBg;
	public UILabel legendaryChanceLbl;
	public UILabel legendaryPercetageLbl;
	public UILabel legendaryTitle;
}
/// <summary>
/// Forwards the dialog's close action to the cCrateItemInfo singleton.
/// </summary>
public class eCrateItemInfo : MonoBehaviour 
{
	public void Close()
	{
		Singleton<cCrateItemInfo>.Instance.Close();
	}
}
public class eCrateItemPurchaseDlg : MonoBehaviour 
{
	public void Close()
	{
		// Destroys only this dialog's own GameObject.
		Destroy(gameObject);
	}
}
public class eSpecialsCrateItem : MonoBehaviour 
{
	private rSpecialsCrateItem refs;
	
	public void Start()
	{
		// refs is fetched in Start, and OnClick reads refs.item from it.
		refs = gameObject.GetComponent<rSpecialsCrateItem>();
	}
	
	public void OnClick()
	{
		Singleton<cCrateItemInfo>.Instance.Open(refs.item);
	}
}
public class cHeroPurchaseServer : Singleton<cHeroPurchaseServer>
{
	// --------------------------------------
	#region PRIVATE_MEMBER_VARIABLES
	
	private const string PURCHASE_URL_STRING = "dph/f/";
	#endregion
	
	// --------------------------------------
	#region PUBLIC_MEMBER_VARIABLES
	#endregion
	
	// --------------------------------------
	#region SINGLETON
	
	protected cHeroPurchaseServer() { }
	
	#endregion
	
	// --------------------------------------
	#region METHODS
	
	public void PurchaseHero(int itemId)
	{
		Singleton<SNSLoader>.Instance.Show ();
		
		int quantity = 1;
		// The quantity is fixed at 1, so for itemId 42 the path ends in "/42/1".
		string url = PURCHASE_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + itemId + "/" + quantity;
		Singleton<cServer>.Instance.SendGetRequest (url, PurchaseComplete, PurchaseFailed, kServer.REQUEST_TYPE.None, false);
	}
	
	/// <summary>
	/// When i8 is "5005", each entry of i3160 becomes an mHero keyed by the entry's key, and the
	/// player's counters are updated. User data is then refreshed from i66 and the VIP market is
	/// reopened. The loader is hidden only inside this branch.
	/// </summary>
	public void PurchaseComplete(Dictionary<string,object> responseDict)
	{
		string type = GenericHelper.GetString ("i8", responseDict);
		if (type != null && type.Equals("5005"))
		{
			Dictionary<string,object> seasonItems = GenericHelper.GetDictionary("i3160", responseDict);
			if(seasonItems != null)
		    {
				foreach (KeyValuePair<string,object> seasonItem in seasonItems)
			    {		   
					Dictionary<string,object> heroDict = seasonItem.Value as Dictionary<string,object>;
				
					string dataId = GenericHelper.GetString("i57", heroDict);
				    // The hero base is found in HeroBaseItems by the entry's i57 string.
				    mHeroBase hero = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, dataId);
				  
				    mHero newHero = new mHero(heroDict,hero,seasonItem.Key);					
					// The item counter is incremented for HeroID, the new hero is stored under the
					// entry key, and a VIP count of 1 is added for HeroID.
					Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment(hero.HeroID, 1);
					Singleton<cData>.Instance.PlayerData.HeroDictionary.Add(seasonItem.Key, newHero);
				    Singleton<cData>.Instance.PlayerData.VipHeroCountDictionary.Add(hero.HeroID, 1);
				}
			}
			
			Dictionary<string,object> aciveItems = GenericHelper.GetDictionary ("i66", responseDict);
			Singleton<cData>.Instance.UpdateUserData(aciveItems, true);
			
			// ReOpenVipMarket forces the market to rebuild even when it is already the current
			// tab.
			Singleton<cVip>.Instance.ReOpenVipMarket();
			
			Singleton<SNSLoader>.Instance.Hide ();
		}
	}
	
	public void PurchaseFailed ()
	{	
	}
	
	#endregion
}
/// <summary>
/// Tracks which VIP tab is shown and routes each open, close and refresh to the matching
/// controller.
/// </summary>
public class cVip : Singleton<cVip>
{
	#region PRIVATE_MEMBER_VARIABLES
	
	#endregion
	//--------------------------------------
	#region PUBLIC_MEMBER_VARIABLES

	public CurrentTab currentTab = CurrentTab.None;
	/// <summary>
	/// Filled by OpenVipDialog with the settings for the player's current tier.
	/// </summary>
	public Dictionary<string,object> vipCurrentTierDict;
	/// <summary>
	/// Filled with the settings for the following tier, e.g. tier 3 reads keys "3" and "4".
	/// </summary>
	public Dictionary<string,object> vipNextSettingsDict;

	public enum CurrentTab
	{
		None,
		vipMain,
		vipMarket,
		vipReward
	}

	public bool isOpen = false;
	public rVipMarket vipMarketRefs;

	/// <summary>
	/// SelectTab swaps these sprite names on the three tab buttons.
	/// </summary>
	private string selectedTabName = "selectedTab";
	private string normalTabName = "normalTab";
	#endregion
	//--------------------------------------
	#region SINGLETON
	
	protected cVip() { }
	
	#endregion
	//--------------------------------------
	#region METHODS
	
	public void OpenVipDialog()
	{
		// Both settings dictionaries are looked up before the view opens.
		vipCurrentTierDict = GenericHelper.GetDictionary (Singleton<cData>.Instance.PlayerData.VipTier.ToString (), Singleton<cData>.Instance.GameData.VipSettingsDictionary);
		
		vipNextSettingsDict = GenericHelper.GetDictionary ((Singleton<cData>.Instance.PlayerData.VipTier + 1).ToString (), Singleton<cData>.Instance.GameData.VipSettingsDictionary);
		
		Singleton<cVipView>.Instance.Open ();
		isOpen = true;
	}
	
	public void CloseVipDlg()
	{
		isOpen = false;
		Singleton<cVipView>.Instance.CloseVipDlg ();
		// Memory is freed after the VIP view has closed.
		GenericHelper.FreeMemory ();
	}
	
	/// <summary>
	/// Closes whichever controller matches currentTab, then resets it to None. With None, nothing
	/// is closed.
	/// </summary>
	public void CloseTab()
	{
		if (currentTab == CurrentTab.vipMain)
			Singleton<cVipMain>.Instance.Close ();
		else if (currentTab == CurrentTab.vipMarket)
			Singleton<cVipMarket>.Instance.Close ();
		else if (currentTab == CurrentTab.vipReward)
			Singleton<cVipDetail>.Instance.Close ();

		currentTab = CurrentTab.None;
	}

	/// <summary>
	/// Does nothing if this tab is already current. Otherwise currentTab must be set before
	/// SelectTab, because SelectTab reads it to pick the highlighted button.
	/// </summary>
	public void OpenVipMainView()
	{
		if (currentTab == CurrentTab.vipMain)
			return;
				
		CloseTab ();
		currentTab = CurrentTab.vipMain;
		SelectTab ();
		
		Singleton<cVipMain>.Instance.Open ();
	}
	
	/// <summary>
	/// CloseTab resets currentTab to None, so the guard in OpenVipMarket passes and the market
	/// opens again.
	/// </summary>
	public void ReOpenVipMarket()
	{
		CloseTab ();
		OpenVipMarket ();
	}
	
	/// <summary>
	/// Follows the same close, set, highlight, open order as OpenVipMainView.
	/// </summary>
	public void OpenVipMarket()
	{
		if (currentTab == CurrentTab.vipMarket)
			return;
		
		CloseTab ();
		currentTab = CurrentTab.vipMarket;
		SelectTab ();
		Singleton<cVipMarket>.Instance.Open ();
	}
	
	public void OpenVipDetailView()
	{
		if (currentTab == CurrentTab.vipReward)
			return;
		
		CloseTab ();
		currentTab = CurrentTab.vipReward;
		SelectTab ();
		
		Singleton<cVipDetail>.Instance.Open ();
	}

	/// <summary>
	/// Item costs are refreshed only while the market tab is current.
	/// </summary>
	public void RefreshLabels()
	{
		Singleton<cVipView>.Instance.RefreshLabels ();
        
		if(currentTab == CurrentTab.vipMarket)
            Singleton<cVipMarketView>.Instance.RefreshItemsCosts();
	}
	
	/// <summary>
	/// Gives the current tab the selected sprite and text colour and the other two the normal ones.
	/// With None, nothing changes. vipMarketRefs must already be assigned.
	/// </summary>
	public void SelectTab()
	{
		if(currentTab == CurrentTab.vipMain)
		{
			vipMarketRefs.vipMainTab.normalSprite = selectedTabName;
			vipMarketRefs.vipMarketTab.normalSprite = normalTabName;
			vipMarketRefs.vipDetailTab.normalSprite = normalTabName;
			
			GenericHelper.SetSelectedTabTextColor(vipMarketRefs.vipMainTabLabel);
			GenericHelper.SetUnselectedTabTextColor(vipMarketRefs.vipMarketTabLabel);
			GenericHelper.SetUnselectedTabTextColor(vipMarketRefs.vipDetailTabLabel);
		}
		else if(currentTab == CurrentTab.vipMarket)
		{
			vipMarketRefs.vipMarketTab.normalSprite = selectedTabName;
			vipMarketRefs.vipMainTab.normalSprite = normalTabName;
			vipMarketRefs.vipDetailTab.normalSprite = normalTabName;
			
			GenericHelper.SetSelectedTabTextColor(vipMarketRefs.vipMarketTabLabel);
			GenericHelper.SetUnselectedTabTextColor(vipMarketRefs.vipMainTabLabel);
			GenericHelper.SetUnselectedTabTextColor(vipMarketRefs.vipDetailTabLabel);
		}
		else if(currentTab == CurrentTab.vipReward)
		{
			vipMarketRefs.vipDetailTab.normalSprite = selectedTabName;
			vipMarketRefs.vipMarketTab.normalSprite = normalTabName;
			vipMarketRefs.vipMainTab.normalSprite = normalTabName;
			
			GenericHelper.SetSelectedTabTextColor(vipMarketRefs.vipDetailTabLabel);
			GenericHelper.SetUnselectedTabTextColor(vipMarketRefs.vipMarketTabLabel);
			GenericHelper.SetUnselectedTabTextColor(vipMarketRefs.vipMainTabLabel);
		}
	}
	
	#endregion
}
/// <summary>
/// Forwards Open and Close to cVipDetailView.
/// </summary>
public class cVipDetail : Singleton<cVipDetail>
{

	#region SINGLETON
	
	protected cVipDetail() { }
	
	#endregion
	//--------------------------------------
	#region METHODS
		
	public void Open()
	{
		Singleton<cVipDetailView>.Instance.Open ();
	}
	
	public void Close()
	{
		Singleton<cVipDetailView>.Instance.Close ();
	}
	
	#endregion
}
public class cVipDetailView : Singleton<cVipDetailView>
{


	#region SINGLETON
	
	protected cVipDetailView() { }
	
	#endregion
	//--------------------------------------
	#region PRIVATE_MEMBER_VARIABLES

	private const int TIER_COUNT = 15;
	/// <summary>
	/// Holds the last row built. The first row comes from the "vipDetailItem" resource and each
	/// later row is cloned from the previous one. Close clears it, so the next Open loads the
	/// resource again.
	/// </summary>
	private GameObject cell;
	private const string badgeSpriteName = "badge_";

	/// <summary>
	/// One reward badge for a tier row. count is already formatted for display.
	/// </summary>
	private class Reward
	{
		public bool isUpcoming = false;
		public string imageName = string.Empty;
		public string description = string.Empty;
		public string count = "0";
	}

	/// <summary>
	/// These are reset per row by SetTierDetailData and fill a row's two badge slots.
	/// </summary>
	private Reward reward1 = null;
	private Reward reward2 = null;
	#endregion
	//--------------------------------------
	
	#region METHODS
	
	public void Open()
	{
		// Shows the detail container, sets its headings, then builds the rows.
		NGUITools.SetActive(Singleton<cVip>.Instance.vipMarketRefs.detailView,true);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_VIP_TIER", Singleton<cVip>.Instance.vipMarketRefs.vipTierLbl);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_VIP_TIER_REWARD", Singleton<cVip>.Instance.vipMarketRefs.tierRewardLbl);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_AMOUNT", Singleton<cVip>.Instance.vipMarketRefs.amountLbl);
		LoadItems ();
	}
	
	/// <summary>
	/// Builds TIER_COUNT rows at y = 0, -110, -220 and so on, so tier 15 sits at -1540.
	/// </summary>
	private void LoadItems()
	{
		float posY = 0;
		float offset = 110;

		for(int tierNum = 1; tierNum <= TIER_COUNT; tierNum++)
		{
			if (cell == null) {
				cell = Instantiate (Resources.Load ("vipDetailItem")) as GameObject;
				cell.GetComponent<UIDragScrollView> ().scrollView = Singleton<cVip>.Instance.vipMarketRefs.verticalScroll;
			} else {
				cell = Instantiate (cell) as GameObject;
			}
			cell.name = "item";
			cell.transform.parent = Singleton<cVip>.Instance.vipMarketRefs.verticalScrollGrid.transform;
			cell.transform.localScale = Vector3.one;
			rVipDetailItem cellRefs = cell.GetComponent<rVipDetailItem> ();
			cell.transform.localPosition = new Vector3(0, posY, 0);
			// Both reward sub-objects are bound to the same scroll view, so drags on them also
			// scroll the list.
			cellRefs.reward1.GetComponent<UIDragScrollView> ().scrollView = Singleton<cVip>.Instance.vipMarketRefs.verticalScroll;
			cellRefs.reward2.GetComponent<UIDragScrollView> ().scrollView = Singleton<cVip>.Instance.vipMarketRefs.verticalScroll;
			
			SetTierDetailData(tierNum, cellRefs);
			posY -= offset;
		}
	}

	public void Close()
	{
		// Walks backwards from the last child and destroys every row under the grid.
		for(int i = Singleton<cVip>.Instance.vipMarketRefs.verticalScrollGrid.transform.childCount-1; i >= 0; i--)
		{
			Destroy(Singleton<cVip>.Instance.vipMarketRefs.verticalScrollGrid.transform.GetChild(i).gameObject);
		}
		cell = null;
		NGUITools.SetActive(Singleton<cVip>.Instance.vipMarketRefs.detailView,false);
	}
	
	/// <summary>
	/// Fills a row's badge, price and reward slots. For tiers above 1 each stat is the difference
	/// from the previous tier, so only gains show. For example, stamina 10 at tier 2 and 15 at tier
	/// 3 shows "-5s" on tier 3.
	/// </summary>
	private void SetTierDetailData(int tierNum, rVipDetailItem cellRefs)
	{
		reward1 = null;
		reward2 = null;

		Reward reward = new Reward();

		Dictionary<string,object> curTierSettingsDict = GenericHelper.GetDictionary (tierNum.ToString (), Singleton<cData>.Instance.GameData.VipSettingsDictionary);
		
		// For example, "V3" for tier 3.
		cellRefs.badgeNumberLbl.text = "V" + tierNum;
		// The sprite name is "badge_" followed by the tier's i3259 value.
		cellRefs.badgeImage.spriteName = badgeSpriteName + GenericHelper.GetString("i3259",curTierSettingsDict);
		cellRefs.badgeImage.MakePixelPerfect();
		cellRefs.badgeImage.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		// The price label is the currency symbol followed by the tier's i3249 value.
		cellRefs.tierPurchaseAmountLbl.text = Singleton<cData>.Instance.GameData.CurrencySymbol + GenericHelper.GetString("i3249",curTierSettingsDict);

		int staminaReduction = GenericHelper.GetInt ("i3251", curTierSettingsDict);
		int energyReduction = GenericHelper.GetInt("i3250", curTierSettingsDict);
		int extraGiftLimit = GenericHelper.GetInt ("i3253", curTierSettingsDict);
		int extraSuppliesLimit = GenericHelper.GetInt ("i3254", curTierSettingsDict);
		int extraIncome = GenericHelper.GetInt ("i3255", curTierSettingsDict);
		int opsBoost = GenericHelper.GetInt ("i3252", curTierSettingsDict);
		
		// Tier 1 has no previous tier, so its raw values are used. An unchanged stat becomes 0 and
		// so shows no badge.
		if (tierNum > 1) {

			Dictionary<string,object> prevTierSettingsDict = GenericHelper.GetDictionary ((tierNum - 1).ToString (), Singleton<cData>.Instance.GameData.VipSettingsDictionary);

			int prevStaminaReduction = GenericHelper.GetInt ("i3251", prevTierSettingsDict);
			int prevEnergyReduction = GenericHelper.GetInt("i3250", prevTierSettingsDict);
			int prevExtraGiftLimit = GenericHelper.GetInt ("i3253", prevTierSettingsDict);
			int prevExtraSuppliesLimit = GenericHelper.GetInt ("i3254", prevTierSettingsDict);
			int prevExtraIncome = GenericHelper.GetInt ("i3255", prevTierSettingsDict);
			int prevOpsBoost = GenericHelper.GetInt ("i3252", prevTierSettingsDict);

			staminaReduction = staminaReduction != prevStaminaReduction ? staminaReduction - prevStaminaReduction : 0;
			energyReduction = energyReduction != prevEnergyReduction ? energyReduction - prevEnergyReduction : 0;
			extraGiftLimit = extraGiftLimit != prevExtraGiftLimit ? extraGiftLimit - prevExtraGiftLimit : 0;
			extraSuppliesLimit = extraSuppliesLimit != prevExtraSuppliesLimit ? extraSuppliesLimit - prevExtraSuppliesLimit : 0;
			extraIncome = extraIncome != prevExtraIncome ? extraIncome - prevExtraIncome : 0;
			opsBoost = opsBoost != prevOpsBoost ? opsBoost - prevOpsBoost : 0;
		}

		// Stats are checked in a fixed order: stamina, energy, gift, supplies, income, ops. Only
		// positive values qualify. The first one fills reward1. Later ones reuse the same object
		// for reward2, so slot 2 shows the last qualifying stat.
		if (staminaReduction > 0) {
			// Formats are "-N s" style for regen, e.g. "-5s", "+N" for limits and ops, and "+N%"
			// for income.
			reward.count = "-" + staminaReduction + "s";
			reward.imageName = "Stamina-regen";
			reward.description = Singleton<cLocale>.Instance.GetString ("KEY_VIP_DETAIL_STAMINA");
			reward.isUpcoming = false;

			reward1 = reward;
			reward = new Reward ();
		}

		if (energyReduction > 0) {
			reward.count = "-" + energyReduction + "s";
			reward.imageName = "Energy-Regen";
			reward.description = Singleton<cLocale>.Instance.GetString ("KEY_VIP_DETAIL_ENERGY");
			reward.isUpcoming = false;

			if (reward1 != null) {
				reward2 = reward;
			} else {
				reward1 = reward;
				reward = new Reward ();
			}
		}

		if (extraGiftLimit > 0) {
			reward.count = "+" + extraGiftLimit;
			reward.imageName = "gift-limit";
			reward.description = Singleton<cLocale>.Instance.GetString ("KEY_VIP_DETAIL_GIFT");
			reward.isUpcoming = false;

			if (reward1 != null) {
				reward2 = reward;
			} else {
				reward1 = reward;
				reward = new Reward ();
			}
		}

		if (extraSuppliesLimit > 0) {
			reward.count = "+" + extraSuppliesLimit;
			reward.imageName = "Supply-limit";
			reward.description = Singleton<cLocale>.Instance.GetString ("KEY_VIP_DETAIL_SUPPLIES");
			reward.isUpcoming = false;

			if (reward1 != null) {
				reward2 = reward;
			} else {
				reward1 = reward;
				reward = new Reward ();
			}
		}

		if (extraIncome > 0) {
			reward.count = "+" + extraIncome + "%";
			reward.imageName = "Daily-bonus";
			reward.description = Singleton<cLocale>.Instance.GetString ("KEY_VIP_DETAIL_DAILY_BONUS");
			reward.isUpcoming = false;

			if (reward1 != null) {
				reward2 = reward;
			} else {
				reward1 = reward;
				reward = new Reward ();
			}
		}

		if (opsBoost > 0) {
			reward.count = "+" + opsBoost;
			reward.imageName = "OPS-reduction";
			reward.description = Singleton<cLocale>.Instance.GetString ("KEY_VIP_DETAIL_OPS");
			// Only the ops reward is flagged upcoming, which shows the coming-soon text in its
			// slot.
			reward.isUpcoming = true;

			if (reward1 != null) {
				reward2 = reward;
			} else {
				reward1 = reward;
				reward = new Reward ();
			}
		}

		// Both slots are hidden first, so a row with no qualifying stat shows no badges.
		NGUITools.SetActive(cellRefs.reward1,false);	
		NGUITools.SetActive(cellRefs.reward2,false);
		
		if (reward1 != null) {
			
			NGUITools.SetActive(cellRefs.reward1,true);	
			cellRefs.reward1Image.spriteName = reward1.imageName;
			cellRefs.reward1Image.MakePixelPerfect();
			cellRefs.reward1CountLbl.text = reward1.count;
			cellRefs.reward1TipText.text = reward1.description;
			// The coming-soon text is localized and shown only for an upcoming reward, and hidden
			// otherwise.
			if(reward1.isUpcoming)
			{
				Singleton<cLocale>.Instance.SetLabelString("KEY_COMING_SOON",cellRefs.reward1ComingSoonText);
				NGUITools.SetActive(cellRefs.reward1ComingSoonText.gameObject,true);
			}
			else
			{
				NGUITools.SetActive(cellRefs.reward1ComingSoonText.gameObject,false);
			}
		}
		
		if (reward2 != null) {
			
			NGUITools.SetActive(cellRefs.reward2,true);
			cellRefs.reward2Image.spriteName = reward2.imageName;
			cellRefs.reward2Image.MakePixelPerfect();
			cellRefs.reward2CountLbl.text = reward2.count;
			cellRefs.reward2TipText.text = reward2.description;
			if(reward2.isUpcoming)
			{
				Singleton<cLocale>.Instance.SetLabelString("KEY_COMING_SOON",cellRefs.reward2ComingSoonText);
				NGUITools.SetActive(cellRefs.reward2ComingSoonText.gameObject,true);
			}
			else
			{
				NGUITools.SetActive(cellRefs.reward2ComingSoonText.gameObject,false);
			}
		}

	}
	
	#endregion
}
/// <summary>
/// Forwards Open and Close to cVipMainView.
/// </summary>
public class cVipMain : Singleton<cVipMain>
{
	#region SINGLETON
	
	protected cVipMain() { }
	
	#endregion
	//--------------------------------------
	#region METHODS
	
	public void Open()
	{
		Singleton<cVipMainView>.Instance.Open ();
	}
	
	public void Close()
	{
		Singleton<cVipMainView>.Instance.Close ();
	}
	
	#endregion
}
