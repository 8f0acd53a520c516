/*
 * Singleton that turns taps, drags and action events on iso objects into calls on cIsoUIView,
 * cFarming, cHUD and cIso. The methods that start an action (purchase, sell, store, unstore,
 * income collect, harvest, clean, revive, plant, general bar) return early if the object's
 * InstanceId is in busyInstanceIds, otherwise add it and start a progress bar. The matching
 * complete, cancel or destroy method removes the id again, so one object runs one such action at a
 * time. The flags isPurchasing, isPrePurchasing and isDragging drive DisableNotificationIcons, and
 * each change to them ticks cIso. The tapped item data is kept so the info dialog can open and a
 * hidden income timer can be shown again after a drag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DebugUtility;
using cDebug = DebugUtility.Debug;

public class cIsoUI : Singleton<cIsoUI> 
{
	/// <summary>
	/// Item data of the last tapped object, set by ObjectTapped and ScoutInfoTapped. InfoTapped and
	/// HideIncomeTimer read it, so a tap must come first.
	/// </summary>
	private mIsoUIItemData tappedItemData;
	private bool isPurchasing = false;	//flag for iso items those are busy in purchase, sell, store, unstore, etc.
	/// <summary>
	/// Set by PrePurchase and cleared by PurchaseStart, UnstoreStart and PurchaseCancel. While it
	/// is set, Dragging does nothing.
	/// </summary>
	private bool isPrePurchasing = false;
	private bool isDragging = false;
	
	/// <summary>
	/// The open info view, if any. CloseInfoView closes it and clears this field.
	/// </summary>
	private cIsoInfoView lastInfoView;
	
	/// <summary>
	/// Object whose income timer was hidden while showing. RecreateIncomeTimer uses it once and
	/// then clears it.
	/// </summary>
	private mIsoObjectExt lastIncomeTimerObject;
	private bool incomeTimerVisible = false;
	
	//To have atomic operations
	List<string> busyInstanceIds = new List<string>();
	
	public void ObjectTapped(mIsoObjectExt isoObject)
	{
		// Taps on an object with an action in progress are ignored, so no dialog or timer opens
		// over its progress bar.
		if(IsBusy(isoObject.InstanceId))
		{
			return;
		}
		
		//disable recreation of income timer if due to some reason the disable func did not called
		lastIncomeTimerObject = null;
		incomeTimerVisible = false;
		
		tappedItemData = new mIsoUIItemData(isoObject);
		
		//Reset
		CloseInfoView();
		
		string itemName = string.Empty;
		
		if(tappedItemData.cropMarketItem!=null)
		{
			itemName = tappedItemData.cropMarketItem.cropName;
		}
		else
		{
			itemName = Singleton<cLocale>.Instance.GetLocalizedDynamicString(isoObject.MultiLingualItemName, tappedItemData.name);
		}
		
		// Farm plots: a grown plot is harvested and a wilted plot opens the revive dialog, both
		// returning before the tapped dialog. A growing plot shows its timer, and an empty one
		// shows only the tapped dialog.
		if(tappedItemData.itemType == 19)
		{
			//if crops are grown: harvest
			if(Singleton<cFarming>.Instance.IsFarmPlotGrown(isoObject))
			{
				Singleton<cFarming>.Instance.Harvest(isoObject);

				return;
			}
			//Wilted: Show revive dialog
			else if(Singleton<cFarming>.Instance.IsFarmPlotWilted(isoObject))
			{
				Singleton<cFarming>.Instance.ShowReviveDialog(isoObject);
				
				return;
			}
			
			//growing or empty
			if(!Singleton<cFarming>.Instance.IsFarmPlotEmpty(isoObject))
			{
				ShowIncomeTimer(tappedItemData);
			}
		}
		else if(tappedItemData.itemType==5 && 
				tappedItemData.income>0)
		{
			ShowIncomeTimer(tappedItemData);
		}
		
		// Every tap that reaches this point shows the tapped dialog, with or without an income
		// timer.
		Singleton<cIsoUIView>.Instance.ShowObjTappedDlg(itemName, isoObject);
	}
	
	/// <summary>
	/// Unselecting closes everything a tap may have opened: the tapped dialog, the info view, the
	/// income timer and the revive view.
	/// </summary>
	public void ObjectUnselected()
	{
		Singleton<cIsoUIView>.Instance.HideObjTappedDlg();
		
		CloseInfoView();
		
		HideIncomeTimer();
		
		Singleton<cReviveView>.Instance.Close();
	}
	
	/// <summary>
	/// Opens a new info view for the data from the last tap. The view is kept in lastInfoView so
	/// later resets can close it.
	/// </summary>
	public void InfoTapped()
	{
		cDebug.Log("Info tapped:"+tappedItemData.name);
		
		lastInfoView = new cIsoInfoView();
		
		lastInfoView.ShowInfoDialog(tappedItemData, false);
	}
    
    /// <summary>
    /// Unlike ObjectTapped, this skips the busy check and the timer, and opens the info dialog
    /// straight away in scout mode, which hides its value bar.
    /// </summary>
    public void ScoutInfoTapped (mIsoObjectExt isoObject)
    {
        tappedItemData = new mIsoUIItemData(isoObject);
		
		//Reset
		CloseInfoView();
		
		string itemName = string.Empty;
		
		if(tappedItemData.cropMarketItem!=null)
		{
			itemName = tappedItemData.cropMarketItem.cropName;
		}
		else
		{
			itemName = Singleton<cLocale>.Instance.GetLocalizedDynamicString(isoObject.MultiLingualItemName, tappedItemData.name);
		}        
        
        lastInfoView = new cIsoInfoView();		
		lastInfoView.ShowInfoDialog(tappedItemData, true);
    }

	public void PrePurchase(mIsoObjectExt isoObject)
	{
		// The HUD is disabled before the busy check, so it stays disabled even when an early
		// return follows. PurchaseCancel enables it again.
		Singleton<cHUD>.Instance.DisableHud(false);
		
		if(IsBusy(isoObject.InstanceId))
		{
			return;
		}
		
		// Pre-purchase only raises a flag and shows the prepurchase dialog; the object is not
		// marked busy until PurchaseStart.
		SetIsPrePurchasing(true);
		
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		
		cDebug.Log("PrePurchase:"+itemData.name);
		
		Singleton<cIsoUIView>.Instance.ShowPrepurchaseDialog(itemData.name);
	}
	
	public void PurchaseStart(mIsoObjectExt isoObject)
	{
		if(IsBusy(isoObject.InstanceId))
		{
			return;
		}
		
		SetBusy(isoObject.InstanceId);
	
		// The pre-purchase flag is swapped for the purchasing flag. Each setter ticks cIso, so it
		// ticks twice here.
		SetIsPrePurchasing(false);
		
		SetIsPurchasing(true);
		
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		
		cDebug.Log("Purchase started:"+itemData.name);
		
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_PURCHASING_BAR"), string.Empty, string.Empty, true);
		
		Singleton<cIsoUIView>.Instance.HidePrepurchaseDlg();
	}
	
	public void PurchaseComplete(mIsoObjectExt isoObject)
	{
		// Completion frees the object and clears the purchasing flag set by PurchaseStart.
		UnsetBusy(isoObject.InstanceId);
		
		SetIsPurchasing(false);
		
		Singleton<cIsoUIView>.Instance.StopProgressBar();
	}
	
	public void PurchaseCancel()
	{
		// Cancelling clears only the pre-purchase flag and closes the dialog. isPurchasing and the
		// busy entry stay until a complete or destroy call.
		if(isPrePurchasing || IsPurchasing())
		{
			SetIsPrePurchasing(false);
			
			Singleton<cHUD>.Instance.EnableHud(false);
			
			Singleton<cIsoUIView>.Instance.HidePrepurchaseDlg();
		}
	}
	
	public void DestroyPurchaseProgressBar(mIsoObjectExt isoObject)
	{
		UnsetBusy(isoObject.InstanceId);
		
		SetIsPurchasing(false);
		
		//Destroy
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, true);
	}
	

	public void SellStart(mIsoObjectExt isoObject)
	{
		if(IsBusy(isoObject.InstanceId))
		{
			return;
		}
		
		SetBusy(isoObject.InstanceId);
		
		HideIncomeTimer();
		
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		
		cDebug.Log("Sell started:"+itemData.name);

		//display minimum 0 coins
		itemData.sellValue = Mathf.Max(itemData.sellValue, 0);

		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_SELLING_BAR"), "jump_coins", itemData.sellValue.ToString(), false);
		
		Singleton<cIsoUIView>.Instance.HideObjTappedDlg();
		
		CloseInfoView();
	}
	
	public void SellComplete(mIsoObjectExt isoObject)
	{
		UnsetBusy(isoObject.InstanceId);
		
		Singleton<cIsoUIView>.Instance.StopProgressBar();
	}
	
	public void StoreStart(mIsoObjectExt isoObject)
	{
		if(IsBusy(isoObject.InstanceId))
		{
			return;
		}
		
		SetBusy(isoObject.InstanceId);
		
		HideIncomeTimer();

		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		
		cDebug.Log("Store started:"+itemData.name);
		
		// The storing bar passes true as the sixth argument and false as the fifth, where
		// purchase, unstore and farm actions pass true as the fifth.
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_STORING_BAR"), string.Empty, string.Empty, false, true);
		
		Singleton<cIsoUIView>.Instance.HideObjTappedDlg();
		
		CloseInfoView();
	}
	
	public void StoreComplete(mIsoObjectExt isoObject)
	{
		UnsetBusy(isoObject.InstanceId);
		
		Singleton<cIsoUIView>.Instance.StopProgressBar();
	}
	
	public void UnstoreStart(mIsoObjectExt isoObject)
	{
		// Unstore mirrors PurchaseStart, including disabling the HUD before the busy check and
		// setting the purchasing flag, which UnstoreComplete clears.
		Singleton<cHUD>.Instance.DisableHud(false);
		
		if(IsBusy(isoObject.InstanceId))
		{
			return;
		}
		
		SetBusy(isoObject.InstanceId);
		
		SetIsPrePurchasing(false);
		
		SetIsPurchasing(true);
		
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		
		cDebug.Log("Unstore started:"+itemData.name);
		
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_RESTORING_BAR"), string.Empty, string.Empty, true);
		
		Singleton<cIsoUIView>.Instance.HidePrepurchaseDlg();
	}
	
	public void UnstoreComplete(mIsoObjectExt isoObject)
	{
		UnsetBusy(isoObject.InstanceId);
		
		SetIsPurchasing(false);
		
		Singleton<cIsoUIView>.Instance.StopProgressBar();
	}
	
	public void IncomeCollectStart(mIsoObjectExt isoObject)
	{
		if(IsBusy(isoObject.InstanceId))
		{
			return;
		}
		
		SetBusy(isoObject.InstanceId);
		
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		
		cDebug.Log("Income collect start:"+itemData.name);

		// The coin amount is left empty when the bar starts. IncomeCollectComplete passes the
		// earned coins to StopProgressBar instead.
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_COLLECTING_BAR"), "jump_coins", string.Empty);
	}
	
	public void IncomeCollectComplete(mIsoObjectExt isoObject, int coinsEarned)
	{
		UnsetBusy(isoObject.InstanceId);
		
		Singleton<cIsoUIView>.Instance.StopProgressBar(coinsEarned);
	}
	
	public void HarvestStart(mIsoObjectExt isoObject)
	{
		if(IsBusy(isoObject.InstanceId))
		{
			return;
		}
		
		SetBusy(isoObject.InstanceId);

		// The farm plot is prepared after it is marked busy and before its bar starts. Clean,
		// revive and plant follow the same order.
		Singleton<cIso>.Instance.PrepareFarmPlotForAction(isoObject);
		
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);

		cDebug.Log("Harvesting started:"+itemData.name);
		
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_HARVESTING_BAR"), string.Empty, string.Empty, true);
	}
	
	public void HarvestComplete(mIsoObjectExt isoObject)
	{
		UnsetBusy(isoObject.InstanceId);
		
		Singleton<cIsoUIView>.Instance.StopProgressBar();
	}
	
	public void CancelHarvestBar(mIsoObjectExt isoObject)
	{
		// Cancelling a harvest frees the plot and destroys the bar rather than completing it.
		UnsetBusy(isoObject.InstanceId);
		
		//destroy
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, true);
	}
	
	public void CleanStart(mIsoObjectExt isoObject)
	{
		if(IsBusy(isoObject.InstanceId))
		{
			return;
		}
		
		SetBusy(isoObject.InstanceId);

		Singleton<cIso>.Instance.PrepareFarmPlotForAction(isoObject);
		
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);

		cDebug.Log("Clean started:"+itemData.name);
		
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_CLEANING_BAR"), string.Empty, string.Empty, true);
	}
	
	public void CleanComplete(mIsoObjectExt isoObject)
	{
		UnsetBusy(isoObject.InstanceId);
		
		Singleton<cIsoUIView>.Instance.StopProgressBar();
	}
	
	public void ReviveStart(mIsoObjectExt isoObject)
	{
		if(IsBusy(isoObject.InstanceId))
		{
			return;
		}
		
		SetBusy(isoObject.InstanceId);

		Singleton<cIso>.Instance.PrepareFarmPlotForAction(isoObject);
		
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		
		cDebug.Log("Revive started:"+itemData.name);
		
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_REVIVING_BAR"), string.Empty, string.Empty, true);
	}
	
	public void ReviveComplete(mIsoObjectExt isoObject)
	{
		UnsetBusy(isoObject.InstanceId);
		
		Singleton<cIsoUIView>.Instance.StopProgressBar();
	}
	
	public void PlantStart(mIsoObjectExt isoObject)
	{
		if(IsBusy(isoObject.InstanceId))
		{
			return;
		}
		
		SetBusy(isoObject.InstanceId);

		Singleton<cIso>.Instance.PrepareFarmPlotForAction(isoObject);
		
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		
		Singleton<cIsoUIView>.Instance.StartProgressBar(itemData, Singleton<cLocale>.Instance.GetString("KEY_PLANTING_BAR"), string.Empty, string.Empty, true);
	}
	
	public void PlantComplete(mIsoObjectExt isoObject)
	{
		UnsetBusy(isoObject.InstanceId);
		
		Singleton<cIsoUIView>.Instance.StopProgressBar();
	}
	
	public void DestroyPlantProgressBar(List<mIsoObjectExt> farmPlots)
	{
		// Each listed plot is freed, but a single destroy call is made for the bar.
		foreach(mIsoObjectExt farmPlot in farmPlots)
		{
			UnsetBusy(farmPlot.InstanceId);
		}
		
		Singleton<cIsoUIView>.Instance.StopProgressBar(0, true);
	}
	
	private void ShowIncomeTimer(mIsoUIItemData itemData)
	{
		incomeTimerVisible = true;
		
		Singleton<cIsoUIView>.Instance.ShowIncomeTimer(itemData);
	}
	
	/// <summary>
	/// When a timer was showing, the tapped object is remembered so RecreateIncomeTimer can show it
	/// again. The view is told to hide the timer either way.
	/// </summary>
	public void HideIncomeTimer()
	{
		if(incomeTimerVisible)
		{
			lastIncomeTimerObject = tappedItemData.isoObject;
		}
		
		Singleton<cIsoUIView>.Instance.HideIncomeTimer();
		
		incomeTimerVisible = false;
	}
	
	public void RecreateIncomeTimer()
	{
		// The timer is shown again at most once per hide, since the remembered object is cleared
		// afterwards.
		if(lastIncomeTimerObject!=null)
		{
			incomeTimerVisible = true;
			
			Singleton<cIsoUIView>.Instance.ShowIncomeTimer(new mIsoUIItemData(lastIncomeTimerObject));

			lastIncomeTimerObject = null;
		}
	}
	
	public void RotateTapped()
	{
		Singleton<cIso>.Instance.RotateObject(); 
		
		CloseInfoView();
	}
	
	private void SetBusy(string instanceId)
	{
		// Null or empty ids are never stored, and IsBusy reports them as not busy, so such objects
		// can start actions at any time. Callers check IsBusy first, so an id is not added twice.
		if(instanceId == null || instanceId.Length == 0)
		{
			return;
		}
		
		busyInstanceIds.Add(instanceId);
	}
	
	private void UnsetBusy(string instanceId)
	{
		if(instanceId == null || instanceId.Length == 0)
		{
			return;
		}
		
		// Removes one occurrence. An id that is not in the list is ignored.
		busyInstanceIds.Remove(instanceId);
	}
	
	public bool IsBusy(string instanceId)
	{
		if(instanceId == null || instanceId.Length == 0)
		{
			return false;
		}
		
		return busyInstanceIds.Contains(instanceId);
	}
	
	public bool IsPurchasing()
	{
		return isPurchasing;
	}
	
	public bool DisableNotificationIcons()
	{
		// Notification icons are suppressed while any purchase step or a drag is in progress.
		if(isPurchasing || isPrePurchasing || isDragging)
		{
			return true;
		}
		
		return false;
	}
	
	public void Dragging()
	{
		// Repeated drag events hide the timer and tick cIso only once per drag. Nothing happens
		// during pre-purchase.
		if(!isPrePurchasing && !isDragging)
		{
			HideIncomeTimer();
			
			isDragging = true;
		
			Singleton<cIso>.Instance.Tick();
			
			cDebug.Log("Drag begin...");
		}
	}
	
	public void DraggingEnd()
	{
		// The timer remembered when the drag began is shown again. This runs even if no drag had
		// begun, and then does nothing if nothing is remembered.
		Singleton<cIsoUI>.Instance.RecreateIncomeTimer();
		
		isDragging = false;
		
		Singleton<cIso>.Instance.Tick();
		
		cDebug.Log("Drag end..");
	}
	
	private void SetIsPurchasing(bool isPurchasing)
	{
		this.isPurchasing = isPurchasing;
		
		Singleton<cIso>.Instance.Tick();
	}
	
	private void SetIsPrePurchasing(bool isPrePurchasing)
	{
		this.isPrePurchasing = isPrePurchasing;

		Singleton<cIso>.Instance.Tick();
	}
	
	public void StartGeneralProgressBar(mIsoObjectExt isoObject, float time, string caption)
	{	
		if(IsBusy(isoObject.InstanceId))
		{
			return;
		}
		
		SetBusy(isoObject.InstanceId);
		
		mIsoUIItemData itemData = new mIsoUIItemData(isoObject);
		
		cDebug.Log("General progress bar started:"+itemData.name);
		
		// Takes its duration and caption from the caller. Like sell and store, it also closes the
		// tapped dialog and the info view.
		Singleton<cIsoUIView>.Instance.ShowGeneralProgressBar(itemData, time, caption);			
		
		//Reset
		Singleton<cIsoUIView>.Instance.HideObjTappedDlg();
		
		CloseInfoView();
	}
	
	public void GeneralProgressBarComplete(mIsoObjectExt isoObject)
	{
		UnsetBusy(isoObject.InstanceId);
		
		Singleton<cIsoUIView>.Instance.StopProgressBar();		
	}
	
	public GameObject AddPrefabToIsoUI(string prefabName, Vector3 position)
	{
		return Singleton<cIsoUIView>.Instance.AddPrefabToIsoUI(prefabName, position);
	}
	
	public void CloseInfoView()
	{
		if(lastInfoView!=null)
		{
			// Close tears the dialog down over the next frames. The reference is cleared at once,
			// so a second call does nothing.
			lastInfoView.Close();
			
			lastInfoView = null;
		}
	}
	
	public void DestroyAllProgressBars()
	{
		Singleton<cIsoUIView>.Instance.DestroyAllProgressBars();
	}
}
