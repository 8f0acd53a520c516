/*
 * Builds the rows shown in the crop market from the crop catalog in GameData. The constructor
 * sorts the catalog with GenericHelper.SortOnLevelsCoins, drops items whose IsVisible is 0 and
 * turns each remaining item into an mCropMarketItem through GetCropMarketItemData. That method
 * fills the localized captions, the values, and the lock and limit state for the current player.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using PlistCS;

public class mCropMarketData : MonoBehaviour
{
	public List<mCropMarketItem> cropItems;
	
	public mCropMarketData ()
	{
		Dictionary<string, object> sortedCropItems = Singleton<cData>.Instance.GameData.CropItems;
		List<mIsoObjectExt> sortedArray = GenericHelper.SortOnLevelsCoins(sortedCropItems);
		cropItems = new List<mCropMarketItem>();
		
		foreach(mIsoObjectExt catalogItem in sortedArray)
		{           
			if(catalogItem.IsVisible == 0)
			{
				continue;	
			}
			
			cropItems.Add(GetCropMarketItemData(catalogItem));
		} 
	}
	
	/// <summary>
	/// The constructor uses this for each row, and it can also be called on its own to build a
	/// single row.
	/// </summary>
	public static mCropMarketItem GetCropMarketItemData(mIsoObjectExt catalogItem)
	{
		int playerLevel = Singleton<cData>.Instance.PlayerData.Level;
		mCropMarketItem cropMarketItem = new mCropMarketItem();
		cropMarketItem.cropName = Singleton<cLocale>.Instance.GetLocalizedDynamicString(catalogItem.MultiLingualItemName,
	                                                                                        	catalogItem.ItemName);
		cropMarketItem.catalogItem = catalogItem;
		
		// An item is locked when its UnlockLevel is above the player's level; when the two levels
		// are equal, the item is open.
		if(catalogItem.UnlockLevel > playerLevel)
		{
			cropMarketItem.isLocked = true;	
			Dictionary<string, string> replaceDict = new Dictionary<string, string>();
			replaceDict.Add("FMT_UNLOCK_LEVEL", catalogItem.UnlockLevel.ToString());
			cropMarketItem.requiredLevelCaption = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_UNLOCK_AT_LEVEL", replaceDict);
		}
		
		cropMarketItem.timeCaption = Singleton<cLocale>.Instance.GetString("KEY_TIME") + ":";
		cropMarketItem.costCaption = Singleton<cLocale>.Instance.GetString("KEY_COST");
		cropMarketItem.saleCaption = Singleton<cLocale>.Instance.GetString("KEY_SALE");
		cropMarketItem.expCaption = Singleton<cLocale>.Instance.GetString("KEY_EXP");

		// The remaining count comes from cOverFarming and is clamped to the item's MaxCount, so an
		// available count of 12 with MaxCount 8 gives 8. A result of 0, which a MaxCount of 0 also
		// produces, marks the item as maxed out.
		cropMarketItem.remainingCount = Singleton<cOverFarming>.Instance.GetAvailableCount(catalogItem.ItemID);
		cropMarketItem.timeValue = GenericHelper.GetTimeFormat(catalogItem.MaturityTime);
		cropMarketItem.costValue = catalogItem.Coins.ToString();
		cropMarketItem.saleValue = catalogItem.Income.ToString();
		cropMarketItem.expValue = catalogItem.Experience.ToString();
		cropMarketItem.maxCount = catalogItem.MaxCount;
		cropMarketItem.coins = catalogItem.Coins;
		cropMarketItem.maturityTime = catalogItem.MaturityTime;
		
		if(cropMarketItem.remainingCount > cropMarketItem.maxCount)
		{
			cropMarketItem.remainingCount = cropMarketItem.maxCount;	
		}
		
		if(cropMarketItem.remainingCount == 0)
		{
			cropMarketItem.isMaxedOut = true;	
		}
		
		return cropMarketItem;
	}
}

/// <summary>
/// Plain data for one crop market row: display strings, plus the raw max count, coin cost and
/// maturity time, and the catalog item they come from.
/// </summary>
public class mCropMarketItem
{
	public bool isMaxedOut;
	public bool isLocked;
	public String requiredLevelCaption;
	public String cropName;
	public mIsoObjectExt catalogItem;
	public int remainingCount;
	public String timeCaption;
	public String timeValue;
	public String costCaption;
	public String costValue;
	public String saleCaption;
	public String saleValue;
	public String expCaption;
	public String expValue;
	public int maxCount;
	public int coins;
	public int maturityTime;
}
