/*
 * Tracks each registered farm plot by instance id in three parallel dictionaries (the plot, its
 * cached growth phase and a dirty flag) and runs the harvest, clean and revive flows.
 * GetGrowthPhase derives a phase from the crop's catalog timings and the game timer, and
 * UpdateFarmPlotStates must run for the cached phases read by the Is… queries and
 * GetGrownFarmPlots to reflect elapsed time. Each action starts UI feedback and hands the request
 * to cFarmingServer, whose callback calls the matching …Complete method to update the plot,
 * inventory and iso view.
 */
using System.Collections.Generic;
using DebugUtility;

public class cFarming : Singleton<cFarming>
{
	/// <summary>
	/// Fractions of a crop's MaturityTime at which GetGrowthPhase moves from Seeded to PhaseOne
	/// (0.2) and from PhaseOne to PhaseTwo (0.6); from 1.0 on, the crop is Grown until it wilts.
	/// </summary>
	private const float MATURITY_PERCENTAGE_1 = 0.2f;
	private const float MATURITY_PERCENTAGE_2 = 0.6f;

	private enum GrowthPhase
	{
		InvalidPlot,
		Empty,
		Pirated,
		Seeded,
		PhaseOne,
		PhaseTwo,
		Grown,
		Wilted
	}

	/// <summary>
	/// All three per-plot dictionaries are keyed by InstanceId, and AddFarmPlot and RemoveFarmPlot
	/// change all three together, so a key found in one can index the others.
	/// </summary>
	private Dictionary<string, GrowthPhase> farmPlotStates;
	private Dictionary<string, bool> farmPlotDirtyFlags;
	private Dictionary<string, mIsoObjectExt> farmPlotHolder;
	/// <summary>
	/// Catalog crop definitions keyed by CropItemID as a string, filled lazily by GetGrowthPhase so
	/// each crop is fetched from the game data once.
	/// </summary>
	private Dictionary<string, mIsoObjectExt> cropCatalogCache;

	/// <summary>
	/// Set when HarvestExecute sends a request and cleared by HarvestComplete, so Harvest ignores
	/// taps while a harvest is pending.
	/// </summary>
	private bool busyHarvesting = false;
	
	public void Init()
	{
		farmPlotStates = new Dictionary<string, GrowthPhase>();
		farmPlotDirtyFlags = new Dictionary<string, bool>();
		farmPlotHolder = new Dictionary<string, mIsoObjectExt>();
		cropCatalogCache = new Dictionary<string, mIsoObjectExt>();
	}

	public void AddFarmPlot(mIsoObjectExt obj)
	{
		// A plot with crop id 0 gets the id that GetGrowthPhase treats as Empty, so it never
		// reaches the catalog lookup; Dictionary.Add below throws if the InstanceId is already
		// registered.
		if (obj.CropItemID == 0)
		{
			obj.CropItemID = GenericHelper.IntValue("5010");
		}			
		farmPlotHolder.Add(obj.InstanceId, obj);
		farmPlotStates.Add(obj.InstanceId, GetGrowthPhase(obj));
		farmPlotDirtyFlags.Add(obj.InstanceId, true);
	}
	
	public void RemoveFarmPlot(mIsoObjectExt obj)
	{
		farmPlotHolder.Remove(obj.InstanceId);
		farmPlotStates.Remove(obj.InstanceId);
		farmPlotDirtyFlags.Remove(obj.InstanceId);
	}

	/// <summary>
	/// Only a changed phase sets the dirty flag, so a plot that stays in PhaseOne across calls
	/// keeps a flag a caller has cleared.
	/// </summary>
	public void UpdateFarmPlotStates()
	{
		foreach (KeyValuePair<string, mIsoObjectExt> farmPlot in farmPlotHolder)
		{
			GrowthPhase newPhase = GetGrowthPhase(farmPlot.Value);
			if (farmPlotStates[farmPlot.Key] != newPhase)
			{
				farmPlotStates[farmPlot.Key] = newPhase;
				farmPlotDirtyFlags[farmPlot.Key] = true;
			}
		}
	}

	public bool IsFarmPlotDirtyFlagSet(mIsoObjectExt farmPlot)
	{
		return farmPlotDirtyFlags[farmPlot.InstanceId];
	}

	public void ClearFarmPlotDirtyFlag(mIsoObjectExt farmPlot)
	{
		farmPlotDirtyFlags[farmPlot.InstanceId] = false;
	}

	public bool IsFarmPlotOnMap(mIsoObjectExt farmPlot)
	{
		return farmPlotStates[farmPlot.InstanceId] != GrowthPhase.InvalidPlot;
	}

	public List<mIsoObjectExt> GetGrownFarmPlots ()
	{
		return GetFarmPlotsWithPhase(GrowthPhase.Grown);
	}

	public List<mIsoObjectExt> GetEmptyFarmPlots ()
	{
		return GetFarmPlotsWithPhase(GrowthPhase.Empty);
	}

	/// <summary>
	/// Reads cached phases only, so the result is as current as the last UpdateFarmPlotStates.
	/// </summary>
	private List<mIsoObjectExt> GetFarmPlotsWithPhase(GrowthPhase phase)
	{
		List<mIsoObjectExt> list = new List<mIsoObjectExt>();
		foreach (KeyValuePair<string, GrowthPhase> instanceIdGrowthPhasePair in farmPlotStates)
		{
			if (instanceIdGrowthPhasePair.Value == phase)
			{
				list.Add(farmPlotHolder[instanceIdGrowthPhasePair.Key]);
			}
		}

		return list;
	}

	private GrowthPhase GetGrowthPhase(mIsoObjectExt obj)
	{
		if (obj.IsStored)
		{
			return GrowthPhase.InvalidPlot;
		}
		
		if (obj.CropItemID == GenericHelper.IntValue("5010"))
		{
			return GrowthPhase.Empty;	
		}

		mIsoObjectExt crop = null;
		string cropId = obj.CropItemID.ToString();
		if(cropCatalogCache.ContainsKey(cropId))
		{
			crop = cropCatalogCache[cropId];
		}
		else
		{
			crop = GenericHelper.GetValue(Singleton<cData>.Instance.GameData.CropItems,cropId) as mIsoObjectExt;
			cropCatalogCache.Add(cropId,crop);
		}
	
		int maturityTime = crop.MaturityTime;
		int wiltTime = crop.WiltTime;
		int gameTime = Singleton<cData>.Instance.GameData.GameTimer - obj.CropTimeStamp;
		float percentageMature = gameTime / (float)maturityTime;
		// Wilt time as a multiple of maturity time, so both limits compare against
		// percentageMature; MaturityTime 100 and WiltTime 300 give 3.0.
		float percentageNotWilted = wiltTime / (float)maturityTime;
		if (percentageMature < 0.0f)
		{
			percentageMature = 0.0f;
		}

		// With MaturityTime 100 and WiltTime 300, an elapsed time of 10 gives 0.1 (Seeded), 50
		// gives PhaseOne, 80 gives PhaseTwo, 150 gives Grown and 350 gives Wilted; a negative
		// elapsed time was clamped to 0, so it gives Seeded.
		if (percentageMature < MATURITY_PERCENTAGE_1)
		{
			return GrowthPhase.Seeded;
		}
		
		if (percentageMature < MATURITY_PERCENTAGE_2)
		{
			return GrowthPhase.PhaseOne;
		}
		
		if (percentageMature < 1.0f)
		{
			return GrowthPhase.PhaseTwo;
		}
		
		if (percentageMature < percentageNotWilted)
		{
			return GrowthPhase.Grown;
		}
		
		return GrowthPhase.Wilted;
	}

	/// <summary>
	/// The dialog opens when more than one plot is cached as Grown, whatever the selected plot's
	/// phase; otherwise only the selected plot is harvested.
	/// </summary>
	public void Harvest(mIsoObjectExt selectedFarmPlot)
	{
		if (busyHarvesting)
		{
			return;
		}

		if (Singleton<cFarming>.Instance.GetGrownFarmPlots().Count > 1)
		{
			Singleton<cHarvestView>.Instance.OpenHarvestDialog(selectedFarmPlot);
		}
		else
		{
			HarvestExecute(selectedFarmPlot, false);
		}
	}

	/// <summary>
	/// The selected plot goes in only if cached as Grown; with harvestAll, every other Grown plot
	/// is added, and the InstanceId check keeps the selected plot from being sent twice. An empty
	/// list sends nothing and clears busyHarvesting at once, because no HarvestComplete will
	/// follow.
	/// </summary>
	public void HarvestExecute(mIsoObjectExt selectedFarmPlot, bool harvestAll)
	{	
		Singleton<cAudio>.Instance.PlaySfxFarming();
		busyHarvesting = true;
		List<mIsoObjectExt> plotsToHarvest = new List<mIsoObjectExt>();
		if (Singleton<cFarming>.Instance.IsFarmPlotGrown(selectedFarmPlot))
		{
			plotsToHarvest.Add(selectedFarmPlot);
			Singleton<cIsoUI>.Instance.HarvestStart(selectedFarmPlot);
		}
			
		List<mIsoObjectExt> grownFarmPlots = Singleton<cFarming>.Instance.GetGrownFarmPlots();
		if (harvestAll)
		{
			foreach (mIsoObjectExt grownFarmPlot in grownFarmPlots)
			{
				if (grownFarmPlot.InstanceId != selectedFarmPlot.InstanceId)
				{
					plotsToHarvest.Add(grownFarmPlot);
					Singleton<cIsoUI>.Instance.HarvestStart(grownFarmPlot);
				}
			}
		}
	
		if (plotsToHarvest.Count > 0)
		{
			Singleton<cFarmingServer>.Instance.DoHarvest(plotsToHarvest);
		}
		else
		{
			busyHarvesting = false;
		}
	}

	/// <summary>
	/// Harvested plots get the Empty crop id and an inventory update, while wilted ones only lose
	/// their progress bar; the cached phases change on the next UpdateFarmPlotStates.
	/// </summary>
	public void HarvestComplete(List<mIsoObjectExt> harvestedFarmPlots, List<mIsoObjectExt> wiltedFarmPlots)
	{
		foreach (mIsoObjectExt harvestedFarmPlot in harvestedFarmPlots)
		{
			//Update the goal for Harvest
			Singleton<cGoalsUpdate>.Instance.Update_GOAL_HARVEST(harvestedFarmPlot.CropItemID);
			Singleton<cIsoUI>.Instance.HarvestComplete(harvestedFarmPlot);
			//BUG FIX:
			//We need to explicitly update the UI with new values
			harvestedFarmPlot.CropItemID = GenericHelper.IntValue("5010");
			Singleton<cData>.Instance.UpdatePlayerInventory(harvestedFarmPlot);
		}

		foreach (mIsoObjectExt wiltedFarmPlot in wiltedFarmPlots)
		{
			Singleton<cIsoUI>.Instance.CancelHarvestBar(wiltedFarmPlot);
		}
		Singleton<cIso>.Instance.Tick();
		busyHarvesting = false;
	}

	public void CleanCrop(mIsoObjectExt isoObject)
	{
		Singleton<cAudio>.Instance.PlaySfxFarming();
		Singleton<cIsoUI>.Instance.CleanStart(isoObject);
		Singleton<cFarmingServer>.Instance.DoCleanCrop(isoObject);
	}
	
	public void CleanComplete(mIsoObjectExt isoObject)
	{
		Singleton<cIsoUI>.Instance.CleanComplete(isoObject);
		isoObject.CropItemID = GenericHelper.IntValue("5010");
		
		//BUG FIX:
		//We need to explicitly update the UI with new values
		Singleton<cData>.Instance.UpdatePlayerInventory(isoObject);
		Singleton<cIso>.Instance.Tick();		
	}
	
	public void ReviveCrop(mIsoObjectExt isoObject)
	{
		Singleton<cAudio>.Instance.PlaySfxReviveFarm();
		Singleton<cIsoUI>.Instance.ReviveStart(isoObject);
		Singleton<cFarmingServer>.Instance.ReviveCrop(Singleton<cData>.Instance.GameData.ReGrowthBoostObject, isoObject);
	}
	
	/// <summary>
	/// The server-supplied timestamp replaces CropTimeStamp, which restarts the elapsed time that
	/// GetGrowthPhase measures; one owned regrowth boost is used up.
	/// </summary>
	public void ReviveComplete(mIsoObjectExt isoObject, int cropTimeStamp)
	{
		Singleton<cIsoUI>.Instance.ReviveComplete(isoObject);
		isoObject.CropTimeStamp = cropTimeStamp;
		Singleton<cData>.Instance.GameData.ReGrowthBoostObject.OwnedCount--;
		
		//BUG FIX:
		//We need to explicitly update the UI with new values
		Singleton<cData>.Instance.UpdatePlayerInventory(isoObject);	
		Singleton<cIso>.Instance.Tick();	
	}

	public void ShowReviveDialog(mIsoObjectExt isoObject)
	{
		Singleton<cReviveView>.Instance.ShowReviveDialog(isoObject);
	}

	public bool IsFarmPlotGrown(mIsoObjectExt farmPlot)
	{
		return farmPlotStates[farmPlot.InstanceId] == GrowthPhase.Grown;
	}

	public bool IsFarmPlotEmpty(mIsoObjectExt farmPlot)
	{
		return farmPlotStates[farmPlot.InstanceId] == GrowthPhase.Empty;
	}

	public bool IsFarmPlotSeeded(mIsoObjectExt farmPlot)
	{
		return farmPlotStates[farmPlot.InstanceId] == GrowthPhase.Seeded;
	}

	public bool IsFarmPlotPhaseOne(mIsoObjectExt farmPlot)
	{
		return farmPlotStates[farmPlot.InstanceId] == GrowthPhase.PhaseOne;
	}
	
	public bool IsFarmPlotPhaseTwo(mIsoObjectExt farmPlot)
	{
		return farmPlotStates[farmPlot.InstanceId] == GrowthPhase.PhaseTwo;
	}

	public bool IsFarmPlotWilted(mIsoObjectExt farmPlot)
	{
		return farmPlotStates[farmPlot.InstanceId] == GrowthPhase.Wilted;
	}

	public int GetOwnedCrops(int cropId)
	{		
		int result = 0;
		foreach (KeyValuePair<string, mIsoObjectExt> farmPlotPair in farmPlotHolder)
		{
			mIsoObjectExt farmPlot = farmPlotPair.Value;
			
			if (farmPlot.CropItemID == cropId)
			{
				result++;
			}
		}
		
		return result;
	}
}
