/*
 * Runs the flow for buying and planting seeds from a farm plot the player tapped. OpenMarket
 * remembers that plot and shows the market view. PurchaseSeeds either hands the item to the plant
 * dialog or closes the market and plants one seed at once. PlantSeeds checks the cost against gold
 * and then vault coins, and PlantSeedsExecute collects the plots and sends one request to the
 * farming server. The server answers with PlantSeedsCompleted or PlantingCanceledFromServerSide,
 * and each of them clears the busy flag. selectedFarmPlot must already be set, by OpenMarket or
 * PlantSeedsFromTutorial, before any planting runs.
 */
using System.Collections.Generic;

public class cCropMarket : Singleton<cCropMarket>
{
	mCropMarketData viewData;

	/// <summary>
	/// The first plot planted by PlantSeedsExecute; it is always included, whatever its state.
	/// </summary>
	mIsoObjectExt selectedFarmPlot;

	/// <summary>
	/// Set when a plant request goes to the server and cleared only by the completion or cancel
	/// callbacks; while it is set, PlantSeeds does nothing after resetting the buttons.
	/// </summary>
	bool busyPlanting;

	/// <summary>
	/// Set only by PlantSeedsFromTutorial, so that the tutorial is told about the next completed
	/// planting once.
	/// </summary>
	bool tutorialCallback;

	public void OpenMarket(mIsoObjectExt selectedFarmPlot)
	{
		this.selectedFarmPlot = selectedFarmPlot;

		viewData = new mCropMarketData();

		cCropMarketView.Instance.OpenMarket(viewData);
	}

	public void PurchaseSeeds(mCropMarketItem itemData)
	{
		// More than one empty plot lets the player choose a count, so the market closes without
		// hiding the menu blocker, because the plant dialog opens next; with one or no empty plots
		// a single seed is planted at once.
		if(cFarming.Instance.GetEmptyFarmPlots().Count > 1)
		{
			CloseMarket(false);
			cPlantView.Instance.OpenPlantDialog(itemData);
		}
		else
		{
			CloseMarket(true);
			PlantSeeds(itemData, 1);
		}
	}

	public void PlantSeeds(mCropMarketItem itemData, int count)
	{
		// The buttons are reset before the busy check, so a call that is turned away still
		// restores the UI.
		cIsoUIView.Instance.ResetPlantButton();
		cIsoUIView.Instance.ResetRotateButton();
		cIsoUIView.Instance.ResetSellButton();
		cIsoUIView.Instance.ResetStoreButton();

		if(busyPlanting)
		{
			return;
		}
		
		cPlantView.Instance.ClosePlantDialog();
		
		// For example, with coins 20 and count 3 the total is 60: gold 50 and bank 100 opens the
		// vault dialog, while gold 50 and bank 40 shows the need-coins dialog.
		int totalCoins = itemData.coins * count;
		
		if(totalCoins > cData.Instance.PlayerData.Gold)
		{
			if(totalCoins <= cData.Instance.PlayerData.BankCoins)
			{
				// The vault dialog calls back into PlantSeedsFromVault, which plants with
				// purchaseFromVault true.
				cVaultDialogView.Instance.ShowBulkPurchase(itemData.catalogItem, count,
					PlantSeedsFromVault);
			}
			else
			{
				cNeedCurrency.Instance.ShowNeedCoinsDlg();
			}
		}
		else
		{
			PlantSeedsExecute(itemData.catalogItem, count, false);	
		}
	}

	public void PlantSeedsFromVault(mIsoObjectExt catalogItem, int count)
	{
		PlantSeedsExecute(catalogItem, count, true);
	}

	public void PlantSeedsFromTutorial(mIsoObjectExt targetFarmPlot, mIsoObjectExt crop)
	{
		tutorialCallback = true;
		selectedFarmPlot = targetFarmPlot;

		PlantSeedsExecute(crop, 1, false);
	}

	public void PlantSeedsExecute(mIsoObjectExt isoObject, int count, bool purchaseFromVault)
	{
		cAudio.Instance.PlaySfxFarming();
		busyPlanting = true;
		// The list starts with the selected plot and takes further empty plots that are neither
		// the selected one nor busy, until it holds count plots; for example, count 3 with empties
		// [A selected, B busy, C, D] gives [A, C, D].
		List<mIsoObjectExt> farmPlots = new List<mIsoObjectExt>();
		farmPlots.Add(selectedFarmPlot);
		cIsoUI.Instance.PlantStart(selectedFarmPlot);

		var emptyFarms = cFarming.Instance.GetEmptyFarmPlots();
		for (int i = 0; i < emptyFarms.Count; i++)
		{
			// This is checked before each plot is looked at, so with count 1 no other plot is
			// taken.
			if(farmPlots.Count == count)
				break;
			var item = emptyFarms[i];
			if(item.InstanceId != selectedFarmPlot.InstanceId)
			{
				if(!cIsoUI.Instance.IsBusy(item.InstanceId))
				{
					farmPlots.Add(item);
					cIsoUI.Instance.PlantStart(item);
				}
			}
		}

		cFarmingServer.Instance.DoPlantSeeds (isoObject, farmPlots, purchaseFromVault);
	}
	
	public void PlantSeedsCompleted(
		mIsoObjectExt crop, 
		List<mIsoObjectExt> farmPlots,
		int cropTimeStamp,
		int lastFarmTimeStamp,
		int seedAvailability)
	{
		DebugUtility.Debug.Log("Seed planting completed!");
		// The seed availability is updated once per request, before the plots are changed.
		cOverFarming.Instance.UpdateSeedInfo(crop.ItemID, seedAvailability, lastFarmTimeStamp);
		
		foreach(var farm in farmPlots)
		{
			// Each plot takes the crop's sprite offsets, item id and the server's timestamp, and
			// is written to the inventory before its progress UI finishes.
			farm.SpriteOffsetX = crop.SpriteOffsetX;
			farm.SpriteOffsetY = crop.SpriteOffsetY;
			farm.CropItemID = crop.ItemID;
			farm.CropTimeStamp = cropTimeStamp;
			cData.Instance.UpdatePlayerInventory(farm);
			cIsoUI.Instance.PlantComplete(farm);
		}
		// The tick runs once, after every plot has been updated.
		cIso.Instance.Tick();
		
		busyPlanting = false;
		
		if (tutorialCallback)
		{
			cTutorial.Instance.CropPlanted();
			tutorialCallback = false;
		}
	}

	public void PlantingCanceledFromServerSide(List<mIsoObjectExt> farmPlots)
	{
		cCommonDialog.Instance.Show("KEY_OOPS", 
		                            "KEY_LOST_COINS", 
		                            cCommonDialog.dialogButtonType.Ok, 
		                            null);
		// Only the progress bars of the plots in the failed request are removed.
		cIsoUI.Instance.DestroyPlantProgressBar(farmPlots);
		busyPlanting = false;
	}

	public void PlantCanceled()
	{
		cIsoUIView.Instance.ResetPlantButton();
		cIsoUIView.Instance.ResetRotateButton();
		cIsoUIView.Instance.ResetSellButton();
		cIsoUIView.Instance.ResetStoreButton();
		cPlantView.Instance.ClosePlantDialog();
		// PlantCanceled and CloseMarket both drop the view data and free memory after resetting
		// the same four buttons.
		viewData = null;
		GenericHelper.FreeMemory();
	}

	public void CloseMarket(bool disableMenuBlocker = true)
	{
		cIsoUIView.Instance.ResetPlantButton();
		cIsoUIView.Instance.ResetRotateButton();
		cIsoUIView.Instance.ResetSellButton();
		cIsoUIView.Instance.ResetStoreButton();
		// A false value keeps the menu blocker up for a dialog that opens next.
		cCropMarketView.Instance.CloseMarket(disableMenuBlocker);
		viewData = null;
		GenericHelper.FreeMemory();
	}
}
