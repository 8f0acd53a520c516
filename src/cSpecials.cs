/*
 * Handles crate purchases: opening the detail view, checking gems, asking for confirmation,
 * sending the purchase to the server, and turning the server reply into inventory items. It then
 * shows those items in the reward dialog. currentCrate carries the chosen crate from Buy to
 * PurchaseConfirmed and is cleared when the detail view closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CSpecials : Singleton<CSpecials> 
{
	
	
	/// <summary>
	/// Set by Buy after the gem check and read by PurchaseConfirmed.
	/// </summary>
	public mCrate currentCrate;
	
	protected CSpecials()
	{
	}
	
	/// <summary>
	/// Opens the detailed view.
	/// </summary>
	/// <param name='crateInfo'>
	/// Crate info.
	/// </param>
	public void OpenDetailedView(mCrate crateInfo)
	{
		Singleton<SNSLoader>.Instance.Show();
		// The coroutine waits one frame so the loader can appear before the detail view opens,
		// then hides it.
		StartCoroutine(OpenCoroutine(crateInfo));
	}
	
	IEnumerator OpenCoroutine(mCrate crateInfo)
	{
		yield return null;
		Singleton<cSpecialsDetailView>.Instance.Open(crateInfo);
		Singleton<SNSLoader>.Instance.Hide();
	}
	
	public void CloseDetailedView()
	{
		Singleton<cSpecialsDetailView>.Instance.Close();
		currentCrate = null;
	}
	
	
	public void Buy(mCrate crate)
	{
		// With 30 gems, a 50-gem crate shows the need-gems dialog and sets no currentCrate.
		if (Singleton<cData>.Instance.PlayerData.Gems < crate.Gems)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg();
			return;
		}
			
		currentCrate = crate;
		
		
		string descText;
		
       
		Dictionary<string, string> fmtDictionary = new Dictionary<string, string>();
		
        fmtDictionary.Add("FMT_NAME", Singleton<cLocale>.Instance.
			GetLocalizedDynamicString(crate.MultiLingualItemName, crate.CrateName));
		fmtDictionary.Add("FMT_GEMS", crate.Gems.ToString());
			
		descText = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_PURCHASE_CONFIRM_TEXT", fmtDictionary);
		
	
		// Yes calls PurchaseConfirmed; No calls the empty PurchaseCanceled.
		Singleton<cYesNoDialog>.Instance.ShowText("KEY_CONFIRMATION", 
			descText, 
			"KEY_YES", 
			"KEY_NO",
			PurchaseConfirmed,PurchaseCanceled);	
	
	}
	
	public void PurchaseConfirmed()
	{
		// The loader stays up until CratePurhcaseComplete hides it.
		Singleton<SNSLoader>.Instance.Show();
		Singleton<cSpecialsServer>.Instance.PurchaseCrate(currentCrate);
	
	}
	
	public void PurchaseCanceled()
	{
		
	}
	
	/// <summary>
	/// Handles the server reply. It applies optional user data from "i4", builds the won item from
	/// the first entry of "i759" using the live catalog, and stores it. Then it does the same for
	/// an optional bonus from "i760", refreshes the labels of the current screen and shows the
	/// matching reward dialog.
	/// </summary>
	public void CratePurhcaseComplete(mCrate crate, Dictionary<string, object> responseDict)
	{
		
		Dictionary<string, object> itemData = GenericHelper.GetDictionary("i4", responseDict);
		if(itemData != null)
		{
			Singleton<cData>.Instance.UpdateUserData(itemData, true);
		}
		
		Dictionary<string, object> itemsData = GenericHelper.GetDictionary("i759", responseDict);
		
		// The reply must carry this dictionary with at least one entry; only the first value is
		// used.
		Dictionary<string, object> itemDic = (Dictionary<string, object>)itemsData.Values.First();
		
		string itemID = GenericHelper.GetString("i57", itemDic);
		// The item id string is used both as the catalog key and, parsed to an int, as the item's
		// id.
		mIsoObjectExt item = new mIsoObjectExt(GenericHelper.GetDictionary(itemID,Singleton<cData>.Instance.GameData.LiveCatalogDictionary), GenericHelper.IntValue(itemID));
		item.InstanceId = GenericHelper.GetString("i58", itemDic);
		item.OwnedCount = GenericHelper.GetInt("i67",itemDic);
		item.TimeStamp = GenericHelper.GetInt("i59",itemDic);
				
		AddCrateItemToStorage(item);
		
		Dictionary<string, object> bonusitemsData = GenericHelper.GetDictionary("i760", responseDict);
		bool hasBonusItem = false;
		mIsoObjectExt bonusItem = null;
		if(bonusitemsData != null)
		{
			Dictionary<string, object> bonusitemDic = (Dictionary<string, object>)bonusitemsData.Values.First();
			string bonusitemID = GenericHelper.GetString("i57", bonusitemDic);
			bonusItem = new mIsoObjectExt(GenericHelper.GetDictionary(bonusitemID,Singleton<cData>.Instance.GameData.LiveCatalogDictionary), GenericHelper.IntValue(bonusitemID));
			bonusItem.InstanceId = GenericHelper.GetString("i58", bonusitemDic);
			bonusItem.OwnedCount = GenericHelper.GetInt("i67",bonusitemDic);
			bonusItem.TimeStamp = GenericHelper.GetInt("i59",bonusitemDic);
			AddCrateItemToStorage(bonusItem);
			hasBonusItem = true;
		}
		// Labels are refreshed on the specials market when that is the current UI, otherwise on
		// the expansions screen.
		if(Singleton<cData>.Instance.GameData.currentUI == mGameData.UI.specialsMarket)
			Singleton<cSpecialsDetailView>.Instance.RefreshLabels();
		else
			Singleton<cExpansions>.Instance.RefreshLabels();

		if(hasBonusItem)
		{
			Singleton<cCrateItemPurchaseDlg>.Instance.ShowBonusItemDlg(item, bonusItem);
		}
		else
		{
			Singleton<cCrateItemPurchaseDlg>.Instance.ShowSingleItemDlg(item);
		}
		Singleton<SNSLoader>.Instance.Hide();
	
	}
	
	
	
	private void AddCrateItemToStorage(mIsoObjectExt item)
	{
		// Items of type 6 or 7 are added without the stored flag; all others are marked stored
		// before being added.
		if (item.ItemType != 6 && 
			item.ItemType != 7){
			item.IsStored = true;
		}
		
		Singleton<cInventory>.Instance.AddItemToInventory(item);
	}
	
	
	
}
