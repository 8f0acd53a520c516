/*
 * Sends the farming actions (plant, harvest, clean and revive) to the game server and turns the
 * responses into calls on cCropMarket and cFarming. Each request builds an mTransaction and sends
 * its TransactionID. Each success callback reads that id back from the "i55" key and looks the
 * transaction up in GameData.TransactionDict to recover the plots or object the request was for.
 * Plant and harvest use POST with a comma-joined list of plot instance ids, while clean and revive
 * use GET with their values packed into the URL path. The failure callbacks only log or do
 * nothing.
 */
using System.Collections.Generic;
using DebugUtility;

public class cFarmingServer : Singleton<cFarmingServer>
{
	private const string URL_PLANT_SEEDS = "dbpc103/f/";
	private const string URL_CLEAN_CROP = "cnc103/f/";
	private const string URL_HARVEST = "dbsc103/f/";
	private const string URL_REVIVE_CROP = "um103/f/";

	/// <summary>
	/// isoObject is the seed item whose ItemID is sent; the target plots are stored on the
	/// transaction so that PlantSeedsSuccessCallback can hand them back.
	/// </summary>
	public void DoPlantSeeds(mIsoObjectExt isoObject, 
	                                 List<mIsoObjectExt> targetFarmPlots, bool purchaseFromVault)
	{
		mTransaction transaction = new mTransaction();
		transaction = transaction.Init(isoObject, 1);
		transaction.FarmPlots = targetFarmPlots;

		string targetFarmPlotsString = string.Empty;
		
		// Joins the ids with commas and no trailing separator, so "a", "b", "c" becomes "a,b,c";
		// an empty list sends an empty string.
		for (int i = 0; i < targetFarmPlots.Count; i++)
		{
			targetFarmPlotsString += targetFarmPlots[i].InstanceId;

			if (i != targetFarmPlots.Count - 1)
			{
				targetFarmPlotsString += ",";
			}
		}

		// The vault choice is sent as 1 or 0.
		int purchaseFromVaultFlag = purchaseFromVault ? 1 : 0;
		
		string url = URL_PLANT_SEEDS + Singleton<cData>.Instance.GameData.UniqueId;
			
		Dictionary<string, string> parameters = new Dictionary<string,string>();		
		parameters.Add("item_id", isoObject.ItemID.ToString());
		parameters.Add("plot_instance_ids", targetFarmPlotsString);
		parameters.Add("tran_id", transaction.TransactionID.ToString());
		parameters.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
		parameters.Add("vault_purchase_flag", purchaseFromVaultFlag.ToString());
		
		Singleton<cServer>.Instance.SendPostRequest(url, parameters, PlantSeedsSuccessCallback, 
		                                            PlantSeedsFailureCallback,
		                                            kServer.REQUEST_TYPE.None, false);
		Debug.Log("Planting started... on " + targetFarmPlots.Count + " farm plots.");
		Debug.Log("Url=" + url);
	}
	
	/// <summary>
	/// One response code sends the plots to PlantingCanceledFromServerSide; any other code, or
	/// none, completes planting with three response integers and then applies the returned user
	/// data. "i3300" and "i3299" are the same keys that cOverFarming.LoadCropStock reads.
	/// </summary>
	public void PlantSeedsSuccessCallback(Dictionary<string, object> responseDict)
	{
		mTransaction transaction = new mTransaction();
		
		int transactionId = GenericHelper.GetInt("i55", responseDict);
		transaction = (mTransaction)GenericHelper.GetValue(Singleton<cData>.Instance.GameData.TransactionDict, transactionId);
		
		string responseCode = GenericHelper.GetString("i161", responseDict);
		if(responseCode != null && responseCode.Equals("5002"))
		{
			Singleton<cCropMarket>.Instance.PlantingCanceledFromServerSide(transaction.FarmPlots);
		}
		else
		{
			Singleton<cCropMarket>.Instance.PlantSeedsCompleted(transaction.IsoObject, transaction.FarmPlots, 
			                                                    GenericHelper.GetInt("i667", responseDict),
			                                                    GenericHelper.GetInt("i3300", responseDict),
			                                                    GenericHelper.GetInt("i3299", responseDict)); 
			
			Dictionary<string, object> userData = GenericHelper.GetDictionary("i66", responseDict);
			Singleton<cData>.Instance.UpdateUserData(userData, false);
			
			Debug.Log("Planting complete!");
		}
	}
	
	public void PlantSeedsFailureCallback()
	{
		Debug.Log("Plant seeds failed!");
	}
	
	/// <summary>
	/// The first plot initialises the transaction, so the list must not be empty; HarvestExecute
	/// only calls this with at least one plot.
	/// </summary>
	public void DoHarvest(List<mIsoObjectExt> targetFarmPlots)
	{
		mTransaction transaction = new mTransaction();
		transaction = transaction.Init(targetFarmPlots[0], 1);
		transaction.FarmPlots = targetFarmPlots;
		
		string targetFarmPlotsString = string.Empty;		
		for (int i = 0; i < targetFarmPlots.Count; i++)
		{
			targetFarmPlotsString += targetFarmPlots[i].InstanceId;
			
			if (i != targetFarmPlots.Count - 1)
			{
				targetFarmPlotsString += ",";
			}
		}
		
		string url = URL_HARVEST + Singleton<cData>.Instance.GameData.UniqueId;
		
		Dictionary<string, string> parameters = new Dictionary<string,string>();		
		parameters.Add("plot_instance_ids", targetFarmPlotsString);
		parameters.Add("tran_id", transaction.TransactionID.ToString());
		parameters.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
		
		Singleton<cServer>.Instance.SendPostRequest(url, parameters, HarvestSuccessCallback, 
		                                            HarvestFailureCallback,
		                                            kServer.REQUEST_TYPE.None,false);
		Debug.Log("Url=" + url);
	}
	
	/// <summary>
	/// Applies the user data first, then splits the transaction's plots by matching each InstanceId
	/// against the ids under "i703", compared as strings. For example, plots a, b and c with the
	/// list [b] give harvested [a, c] and wilted [b]. With no list or an empty one, every sent plot
	/// counts as harvested and the wilted list stays empty.
	/// </summary>
	public void HarvestSuccessCallback(Dictionary<string, object> responseDict)
	{
		Debug.Log("Harvest complete!");
		mTransaction transaction = new mTransaction();
		
		int transactionId = GenericHelper.GetInt("i55", responseDict);
		transaction = (mTransaction)GenericHelper.GetValue(Singleton<cData>.Instance.GameData.TransactionDict, transactionId);

		Dictionary<string, object> userData = GenericHelper.GetDictionary("i66", responseDict);
		Singleton<cData>.Instance.UpdateUserData(userData, true);
		
		List<object> wiltedFarmPlots = GenericHelper.GetList("i703",responseDict);
		List<mIsoObjectExt> allFarmPlots = transaction.FarmPlots;
		List<mIsoObjectExt> harvestedFarmPlots = new List<mIsoObjectExt>();
		List<mIsoObjectExt> wiltedFarmPlotsAsIsoObj = new List<mIsoObjectExt>();
		
		if (wiltedFarmPlots != null && wiltedFarmPlots.Count > 0)
		{
			foreach (mIsoObjectExt farmPlot in allFarmPlots)
			{
				bool farmPlotFound = false;
				foreach (object instanceId in wiltedFarmPlots)
				{
					if (farmPlot.InstanceId == instanceId.ToString())
					{
						farmPlotFound = true;
					}
				}
				
				if (farmPlotFound)
				{
					wiltedFarmPlotsAsIsoObj.Add(farmPlot);
				}
				else
				{
					harvestedFarmPlots.Add(farmPlot);
				}
			}			
		}
		else
		{
			harvestedFarmPlots = transaction.FarmPlots;
		}
		
		Singleton<cFarming>.Instance.HarvestComplete(harvestedFarmPlots, wiltedFarmPlotsAsIsoObj);
	}
	
	public void HarvestFailureCallback()
	{
		Debug.Log("Harvest failed!");
	}	
	
	/// <summary>
	/// The path carries uid, plot instance id, current crop id and transaction id in that order;
	/// the transaction keeps the plot for CleanCropSuccessCallback.
	/// </summary>
	public void DoCleanCrop(mIsoObjectExt farmPlot)
	{
		mTransaction transaction = new mTransaction();
		transaction = transaction.Init(farmPlot, 1);
		
		string url = URL_CLEAN_CROP + Singleton<cData>.Instance.GameData.UniqueId + "/" + farmPlot.InstanceId + "/" +
			farmPlot.CropItemID.ToString() + "/" + transaction.TransactionID;
		
		Singleton<cServer>.Instance.SendGetRequest(url, CleanCropSuccessCallback, 
		                                           CleanCropFailureCallback,
		                                           kServer.REQUEST_TYPE.None, false);
		Debug.Log("Server request to clean:" + url);
	}
	
	public void CleanCropSuccessCallback(Dictionary<string, object> responseDict)
	{
		mTransaction transaction = new mTransaction();
		
		int transactionId = GenericHelper.GetInt("i55", responseDict);
		transaction = (mTransaction)GenericHelper.GetValue(Singleton<cData>.Instance.GameData.TransactionDict, transactionId);
		
		Debug.Log("Clean complete!");
		Singleton<cFarming>.Instance.CleanComplete(transaction.IsoObject);
	}
	
	public void CleanCropFailureCallback()
	{
	}

	/// <summary>
	/// regrowth is the boost item; its ItemID and InstanceId come before the plot's instance id in
	/// the path, and the transaction is initialised with the plot, not the boost.
	/// </summary>
	public void ReviveCrop(mIsoObjectExt regrowth, mIsoObjectExt farmPlot)
	{
		mTransaction transaction = new mTransaction();
		transaction = transaction.Init(farmPlot, 1);
		
		string url = URL_REVIVE_CROP + Singleton<cData>.Instance.GameData.UniqueId + "/" + regrowth.ItemID.ToString() + 
			"/" + regrowth.InstanceId + "/" + farmPlot.InstanceId + "/" + transaction.TransactionID;
		
		Singleton<cServer>.Instance.SendGetRequest(url, ReviveCropSuccessCallback, 
		                                           ReviveCropFailureCallback,
		                                           kServer.REQUEST_TYPE.None, false);
		Debug.Log("Server request to revive:" + url);
	}
	
	/// <summary>
	/// The integer under "i667" becomes the plot's new CropTimeStamp in ReviveComplete.
	/// </summary>
	public void ReviveCropSuccessCallback(Dictionary<string, object> responseDict)
	{
		mTransaction transaction = new mTransaction();
		
		int transactionId = GenericHelper.GetInt("i55", responseDict);
		transaction = (mTransaction)GenericHelper.GetValue(Singleton<cData>.Instance.GameData.TransactionDict, transactionId);
		
		Debug.Log("Revive complete!");
		Singleton<cFarming>.Instance.ReviveComplete(transaction.IsoObject, GenericHelper.GetInt("i667", responseDict));
	}
	
	public void ReviveCropFailureCallback()
	{

	}
}
