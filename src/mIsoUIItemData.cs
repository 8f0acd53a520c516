/*
 * Snapshot of an iso object's display data for the overlay UI, filled once by the constructor:
 * screen anchor and depth, localized name, counts, attributes, timing and sell price. When
 * CropItemID differs from the fixed id from GenericHelper.IntValue, income and experience come
 * from that crop's catalog entry once IsFarmPlotGrown is true. Otherwise the crop's market item is
 * stored for the income timer. Catalog lookups go through a static cache shared by all instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class mIsoUIItemData
{
	public Vector3 uiPivot = Vector3.zero;
	public Vector3 uiCenter = Vector3.zero;
	public CCSprite sprite;
	public int zDepth;
	public string name;
	public int count;
	public int attack;
	public int defense;
	public int reputation;
	public int experience;
	public int coins;
	public int diamonds;
	public int army;
	public int stamina;
	public int energy;
	public int maturityTime;
	public int startTime;
	public int income;
	public int ownedCount;
	public int itemType;
	public int id;
	public mIsoObjectExt isoObject;
	public int sellValue;
	public mCropMarketItem cropMarketItem;
	static Dictionary<int, mIsoObjectExt> cropCatalogCache;
	
	public mIsoUIItemData(mIsoObjectExt isoObject)
	{
		if(cropCatalogCache == null)
		{
			cropCatalogCache = new Dictionary<int, mIsoObjectExt>();
		}
		if(isoObject.IsoUserData != null)
		{
			IsoObject tile = isoObject.IsoUserData as IsoObject;
			// zDepth is the floor of the tile's map z; the view uses it for widget depths.
			zDepth = Mathf.FloorToInt(tile.locationOnMap.z);
			if(tile.sprite != null)
			{
				Vector3 mapPositionInViewPortCoORs = gState.world.isoCamera.ScreenCamera.WorldToViewportPoint(tile.sprite.transform.position);
				Vector3 mapPositionInWorldPositionCoORs = gState.world.uiCamera.camera.ViewportToWorldPoint(mapPositionInViewPortCoORs);
				Vector3 localPosition = gState.world.isoUI.transform.InverseTransformPoint(mapPositionInWorldPositionCoORs); 
				localPosition.z = 0;
				// The pivot sits half the sprite height plus 10 above the sprite, and uiCenter
				// gets the same offset downward from zero. Example: height 80 gives an offset of
				// 50, so uiCenter.y is -50.
				float yOffSet = tile.sprite.contentSize.height / 2 + 10;
				localPosition.y += yOffSet;
				uiPivot = localPosition;
				uiCenter.y -= yOffSet;
			}
		}
		this.isoObject = isoObject;
		name = Singleton<cLocale>.Instance.GetLocalizedDynamicString(isoObject.MultiLingualItemName,isoObject.ItemName);
		count = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(isoObject.ItemID);
		attack = isoObject.Attack;
		defense = isoObject.Defense;
		reputation = isoObject.Reputation;
		coins = isoObject.Coins;
		diamonds = isoObject.Diamonds;
		army = isoObject.ArmyCapacity;
		stamina = isoObject.BuildingStamina;
		energy = isoObject.BuildingEnergy;
		maturityTime = isoObject.MaturityTime;
		startTime = isoObject.TimeStamp;
		itemType = isoObject.ItemType;
		id = isoObject.ItemID;
		ownedCount = isoObject.OwnedCount;
		if(isoObject.CropItemID != GenericHelper.IntValue("5010"))
		{
			mIsoObjectExt isoCropObject = GetCrop(isoObject.CropItemID);
			if(Singleton<cFarming>.Instance.IsFarmPlotGrown(isoObject))
			{
				income = isoCropObject.Income;
				experience = isoCropObject.Experience;
			}
			else
			{
				cropMarketItem = mCropMarketData.GetCropMarketItemData(isoCropObject);
			}
		}
		else
		{
			income = isoObject.Income;
			experience = isoObject.Experience;
		}
		// Sell price is SellBuyRatio percent of the buy price, rounded up, with diamonds first
		// converted to coins. Example: coins 250 at ratio 33 give ceil(82.5) = 83.
		if(diamonds > 0)
		{
			sellValue = Mathf.CeilToInt(diamonds * Singleton<cData>.Instance.GameData.DiamondToCoinRatio * Singleton<cData>.Instance.GameData.SellBuyRatio / 100f);
		}
		else
		{
			sellValue = Mathf.CeilToInt(coins * Singleton<cData>.Instance.GameData.SellBuyRatio / 100f);
		}
		// Crop items are priced for the whole owned stack.
		if(isoObject.ItemType == (int)eCoreItemType.CROP)
		{
			sellValue = sellValue * ownedCount;
		}
	}

	private mIsoObjectExt GetCrop(int cropId)
	{
		mIsoObjectExt cropFarmObj = null;
		// The first lookup of an id reads GameData.CropItems by its string key and caches the
		// result, null included if the cast fails.
		if( cropCatalogCache.ContainsKey(cropId))
		{
			cropFarmObj = cropCatalogCache[cropId];
		}
		else
		{
			cropFarmObj = Singleton<cData>.Instance.GameData.CropItems[cropId.ToString()] as mIsoObjectExt;
			cropCatalogCache.Add(cropId,cropFarmObj);
		}
		return cropFarmObj;
	}
}
