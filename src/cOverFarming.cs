/*
 * Keeps a per-crop seed stock that refills over game time. LoadCropStock resets each catalog crop
 * to full stock, then overwrites counts and last-farmed timestamps from the loading data.
 * GetAvailableCount adds one seed per elapsed regenInterval, capped at maxCount.
 */
using System.Collections.Generic;
using DebugUtility;

public class cOverFarming : Singleton<cOverFarming>
{
	private class SeedInfo
	{
		public int lastFarmTimeStamp;
		public int regenInterval;
		public int availableCount;
		public int maxCount;
	}

	/// <summary>
	/// Keyed by catalog ItemID and built by LoadFromCatalog; a crop id missing from the catalog
	/// throws KeyNotFoundException.
	/// </summary>
	private Dictionary<int, SeedInfo> seedInfoTracker;

	public void LoadCropStock(Dictionary<string, object> loadingDict)
	{
		LoadFromCatalog();

		Dictionary<string, object> stockInfoDict = GenericHelper.GetDictionary("i3306", loadingDict);
		if (stockInfoDict != null)
		{
			foreach(KeyValuePair<string, object> key in stockInfoDict)
			{
				Dictionary<string, object> valueObj = key.Value as Dictionary<string,object>;
				int cropItemId = GenericHelper.IntValue(key.Key);
				foreach(KeyValuePair<string, object> key2 in valueObj)
				{
					Dictionary<string, object> cropInfoDic = valueObj;
					int available = System.Convert.ToInt32(cropInfoDic["i3299"]);
					int lastFarmedTimestamp = System.Convert.ToInt32(cropInfoDic["i3300"]);
					seedInfoTracker[cropItemId].availableCount = available;
					seedInfoTracker[cropItemId].lastFarmTimeStamp = lastFarmedTimestamp;
				}
			}			
		}	
	}

	private void LoadFromCatalog()
	{
		seedInfoTracker = new Dictionary<int, SeedInfo>();
		Dictionary<string, object> cropInfoDict = Singleton<cData>.Instance.GameData.CropItems;
		foreach(KeyValuePair<string, object> key in cropInfoDict)
		{
			mIsoObjectExt isoObj = key.Value as mIsoObjectExt;
			SeedInfo info = new SeedInfo();
			info.lastFarmTimeStamp = 0;
			info.regenInterval = isoObj.RegenInterval;
			info.availableCount = isoObj.MaxCount;
			info.maxCount = isoObj.MaxCount;
			seedInfoTracker.Add(isoObj.ItemID, info);
		}
	}

	public void UpdateSeedInfo(int cropId, int availableCount, int lastFarmTimeStamp)
	{
		seedInfoTracker[cropId].availableCount = availableCount;
		seedInfoTracker[cropId].lastFarmTimeStamp = lastFarmTimeStamp;
	}

	/// <summary>
	/// Stored 2, max 5, regenInterval 100 and 250 timer units since the last farming give
	/// floor(2.5) = 2 more, so 4; a stored count already at maxCount is returned unchanged.
	/// </summary>
	public int GetAvailableCount(int cropId)
	{
		SeedInfo info = seedInfoTracker[cropId];
		int available = info.availableCount;
		if(available < info.maxCount)
		{
			int elapsedTime = Singleton<cData>.Instance.GameData.GameTimer - info.lastFarmTimeStamp;
			available += UnityEngine.Mathf.FloorToInt((float)elapsedTime/info.regenInterval);
			available = UnityEngine.Mathf.Min (available, info.maxCount);
		}

		return available;
	}
}
