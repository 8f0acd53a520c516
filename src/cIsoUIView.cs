/*
 * Drives the isometric view's overlay UI: two slide-up dialogs (placing a new purchase, acting on
 * a tapped object), progress bars, an income countdown bar and prefabs pinned to map positions.
 * Awake must run first. It caches widget references from the HUD's rIsoDlgBtn components, fills
 * button labels from cLocale and parks both dialogs at local y -245, their hidden position. Both
 * dialogs slide between -245 and -120 through LocalPositionTween, which holds one shared tween.
 * Progress bars form a first-in, first-out queue in allProgressBars: StartProgressBar appends and
 * StopProgressBar ends the oldest.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Debug=DebugUtility.Debug;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class cIsoUIView : Singleton<cIsoUIView>
{
	/// <summary>
	/// Parent for every progress bar, income bar and prefab this class creates.
	/// </summary>
	Transform isoUITransform;
	Transform isoUIDlgPrepurchase;
	List<UISprite> prepurchaseBtnBgs;
	UILabel prepurchaseCaption;
	Transform isoUIDlgObjTapped;
	List<UISprite> objTappedBtnBgs;
	UILabel objTappedCaption;
	/// <summary>
	/// Holds only the most recently shown income bar; HideIncomeTimer and SetIncomeTimerVisibility
	/// act on it alone.
	/// </summary>
	GameObject lastIncomeBar;
	/// <summary>
	/// Bars in start order. Index 0 is the bar StopProgressBar ends next, and also the template
	/// that new bars are cloned from.
	/// </summary>
	List<GameObject> allProgressBars = new List<GameObject>();

	GameObject infoBtn;
	GameObject sellBtn;
	GameObject plantBtn;
	TweenScale plantBtnTweenScale;
	UISprite plantBtnSprite;
	UIButton plantBtnUIButton;
	UISprite storeBtnSprite;
	UIButton storeBtnUIButton;
	UISprite sellBtnSprite;
	UIButton sellBtnUIButton;
	UISprite rotateBtnSprite;
	UISprite placeBtnSprite;
	UIButton rotateBtnUIButton;
	UIButton placeBtnUIButton;
	/// <summary>
	/// One tween shared by both dialogs, so sliding one dialog stops a slide still running on the
	/// other.
	/// </summary>
	Tweener moveTransfromTween;
	/// <summary>
	/// Layout position of the info button, restored on each ShowObjTappedDlg because an empty farm
	/// plot moves the button into the sell button's slot.
	/// </summary>
	Vector3 infoBtnPosition;
    
    void Awake()
    {
		isoUITransform = gState.world.isoUI.transform;
		
		isoUIDlgPrepurchase = cHUD.Instance.hudRefs.isoDlgPrePurchase.transform;
		rIsoDlgBtn dlgPrepurchaseObj = isoUIDlgPrepurchase.GetComponent<rIsoDlgBtn>();
		prepurchaseBtnBgs = dlgPrepurchaseObj.buttonBgs;
		prepurchaseCaption = dlgPrepurchaseObj.caption;
		dlgPrepurchaseObj.rotateLbl.text = cLocale.Instance.GetString("KEY_ISO_ROTATE");
		dlgPrepurchaseObj.cancelLbl.text = cLocale.Instance.GetString("KEY_ISO_CANCEL");
		dlgPrepurchaseObj.placeLbl.text = cLocale.Instance.GetString("KEY_ISO_PLACE");
		GenericHelper.SetLocalPositionY(isoUIDlgPrepurchase, -245);
		
		isoUIDlgObjTapped = cHUD.Instance.hudRefs.isoDlgObjTapped.transform;
		rIsoDlgBtn dlgObjTappedObj = isoUIDlgObjTapped.GetComponent<rIsoDlgBtn>();
		objTappedBtnBgs = dlgObjTappedObj.buttonBgs;
        objTappedCaption = dlgObjTappedObj.caption;
		dlgObjTappedObj.rotateLbl.text = cLocale.Instance.GetString("KEY_ISO_ROTATE");
		dlgObjTappedObj.infoLbl.text = cLocale.Instance.GetString("KEY_ISO_INFO");
		dlgObjTappedObj.storeLbl.text = cLocale.Instance.GetString("KEY_ISO_STORE");
		dlgObjTappedObj.sellLbl.text = cLocale.Instance.GetString("KEY_ISO_SELL");
		dlgObjTappedObj.plantLbl.text = cLocale.Instance.GetString("KEY_ISO_PLANT");
		GenericHelper.SetLocalPositionY(isoUIDlgObjTapped, -245);
		infoBtn = dlgObjTappedObj.infoBtn;
		plantBtn = dlgObjTappedObj.plantBtn;
		sellBtn = dlgObjTappedObj.sellBtn;
		infoBtnPosition = infoBtn.transform.localPosition;
		plantBtnSprite = dlgObjTappedObj.plantBtnSprite;
		plantBtnTweenScale = dlgObjTappedObj.plantBtnTweenScale;
		plantBtnUIButton = dlgObjTappedObj.plantBtnUIButton;
		storeBtnSprite = dlgObjTappedObj.storeBtnSprite;
		storeBtnUIButton = dlgObjTappedObj.storeBtnUIButton;
		sellBtnSprite = dlgObjTappedObj.sellBtnSprite;
		sellBtnUIButton = dlgObjTappedObj.sellBtnUIButton;
		rotateBtnSprite = dlgObjTappedObj.rotateBtnSprite;
		rotateBtnUIButton = dlgObjTappedObj.rotateBtnUIButton;
		placeBtnSprite = dlgObjTappedObj.placeBtnSprite;
		placeBtnUIButton = dlgObjTappedObj.placeBtnUIButton;
	}
	
	/// <summary>
	/// Kills the previous slide only while it is still playing, then tweens the given transform's
	/// localPosition to pos; a cancelled slide leaves its transform wherever it stopped.
	/// </summary>
	void LocalPositionTween(Transform transform, Vector3 pos, float time, Ease easeType)
	{
		if(moveTransfromTween != null && moveTransfromTween.IsPlaying())
		{
			moveTransfromTween.Kill();
		}
		moveTransfromTween = DOTween.To(()=> transform.localPosition, x=> transform.localPosition = x, pos, time).SetEase(easeType);
	}
	
	public void ShowPrepurchaseDialog(string caption)
	{
		// Snaps to -245 first, so the dialog always slides up to -120 over 0.5 seconds, even if it
		// was already showing.
		GenericHelper.SetLocalPositionY(isoUIDlgPrepurchase, -245);
		LocalPositionTween(isoUIDlgPrepurchase, new Vector3(0, -120, 0), 0.5f, Ease.OutExpo);
		Color tempColor = Color.white;
		tempColor.a = 0;
		// Each visited background starts fully transparent and fades to alpha 0.86 over the same
		// 0.5 seconds as the slide.
		for(int i = 0; i < prepurchaseBtnBgs.Count - 1; i ++)
		{
			UISprite mySprite = prepurchaseBtnBgs[i];
			mySprite.color = tempColor;
			DOTween.ToAlpha(()=> mySprite.color, x=> mySprite.color = x, 0.86f, 0.5f);
		}
		prepurchaseCaption.text = caption;
	}
	
	public void ShowObjTappedDlg(string caption, mIsoObjectExt selectedObject)
	{
		// The dialog object is reused, so the default layout is restored first; a previous
		// farm-plot tap may have hidden sell, shown plant, moved info or disabled store and sell.
		infoBtn.SetActive(true);
		plantBtn.SetActive(false);
		sellBtn.SetActive(true);
		infoBtn.transform.localPosition = infoBtnPosition;
		ResetStoreButton();
		ResetSellButton();
		bool disableActionButtons = false;
		
		// Farm plots never show sell. An empty plot moves info into sell's slot and shows a
		// pulsing plant button. A planted plot keeps that layout but has store and sell disabled
		// at the end.
		if(selectedObject.ItemType == (int)eCoreItemType.FARM_PLOT )
		{
			sellBtn.SetActive(false);
			if(Singleton<cFarming>.Instance.IsFarmPlotEmpty(selectedObject))
			{
				infoBtn.transform.localPosition = sellBtn.transform.localPosition;
				plantBtn.SetActive(true);
				plantBtnTweenScale.enabled = true;
			}
			else
			{
				disableActionButtons = true;
			}
		}

		// Tells the tap handlers which object the buttons act on; PlantTap passes it on to the
		// crop market.
		isoUIDlgObjTapped.GetComponent<eIsoDlgTaps>().selectedItem = selectedObject;
		GenericHelper.SetLocalPositionY(isoUIDlgObjTapped, -245);
		LocalPositionTween(isoUIDlgObjTapped, new Vector3(0, -120, 0), 0.5f, Ease.OutExpo);
		Color tempColor = Color.white;;
		tempColor.a = 0;
		for(int i = 0; i < objTappedBtnBgs.Count - 1; i ++)
		{
			UISprite mySprite = objTappedBtnBgs[i];
			// Only enabled sprites are faded in; disabled ones keep their current color.
			if(mySprite.enabled)
			{
				mySprite.color = tempColor;
				DOTween.ToAlpha(()=> mySprite.color, x=> mySprite.color = x, 0.86f, 0.5f);
			}
		}
		objTappedCaption.text = caption;
		
		if(disableActionButtons)
		{
			DisableStoreButton();
			DisableSellButton();
		}
	}
	
	public void HideObjTappedDlg()
	{
		// A dialog already at -245 counts as hidden and is left alone. Otherwise it is snapped to
		// -120 and slid down over 0.1 seconds, and the plant button stops pulsing.
		if(isoUIDlgObjTapped.localPosition.y != -245)
		{
			GenericHelper.SetLocalPositionY(isoUIDlgObjTapped, -120);
			LocalPositionTween(isoUIDlgObjTapped, new Vector3(0, -245, 0), 0.1f, Ease.Linear);
			plantBtnTweenScale.enabled = false;
		}
	}
	
	public void HidePrepurchaseDlg()
	{
		if(isoUIDlgPrepurchase.localPosition.y != -245)
		{
			GenericHelper.SetLocalPositionY(isoUIDlgPrepurchase, -120);
			LocalPositionTween(isoUIDlgPrepurchase, new Vector3(0, -245, 0), 0.1f, Ease.Linear);
		}
	}
	
	public void StartProgressBar(mIsoUIItemData targetItem, string caption, string customIcon, string customValue, bool attributeBasedIcon = true, bool skipAnimation = false)
	{
		// A new bar clones the oldest live bar when one exists. The IsoUIProgressBar prefab is
		// loaded only when the queue is empty.
		GameObject existingProgBar = allProgressBars.Count > 0 ? allProgressBars[0] : null;
		GameObject progBar = null;
		if(existingProgBar == null)
		{
			progBar = CreateGameObjectFromPrefab("IsoUIProgressBar", isoUITransform);
		}
		else
		{
			progBar = CreateGameObjectAsClone(existingProgBar, isoUITransform);
		}
		
		eProgressBar progessBarEvent = progBar.GetComponent<eProgressBar>();
		progBar.transform.localPosition = targetItem.uiPivot;
		// Layering: the background sits one below the item's depth, the bar at that depth, and the
		// icon animation one above it.
		progessBarEvent.barWidget.depth = targetItem.zDepth;
		progessBarEvent.barBgWidget.depth = targetItem.zDepth - 1;
		progessBarEvent.caption.text = caption;
		
		allProgressBars.Add(progBar);
		
		int animCount = 0;
		string[] anims = {string.Empty, string.Empty};
		string[] animCounters = {string.Empty, string.Empty};
		// A farm plot given a custom icon gets no animation at all.
		if(targetItem.itemType == (int)eCoreItemType.FARM_PLOT && !attributeBasedIcon)
		{
			skipAnimation = true;
		}
		if(!skipAnimation)
		{
			// Keeps at most two icons, taking the first positive values in the order attack,
			// defense, army, energy, stamina, reputation, income, experience. Example: attack 5,
			// defense 0, army 10, energy 3 gives jump_attack "5" and jump_army "10", and energy is
			// dropped.
			if(attributeBasedIcon)
			{
				if(targetItem.attack > 0)
				{
					anims[animCount] = "jump_attack";
					animCounters[animCount] = targetItem.attack.ToString();
					animCount ++;
				}
				if(targetItem.defense > 0)
				{
					// Turrets, defense buildings and defense traps use the defense icon; any other
					// item with defense uses the base-defense icon.
					if(targetItem.itemType == (int)eCoreItemType.TURRET || targetItem.itemType == (int)eCoreItemType.DEFENSE_BUILDING || targetItem.itemType == (int)eCoreItemType.DEFENSE_TRAP)
					{
						anims[animCount] = "jump_defense";
					}
					else
					{
						anims[animCount] = "jump_base_defense";
					}
					animCounters[animCount] = targetItem.defense.ToString();
					animCount ++;
				}
				if(targetItem.army > 0 && animCount < 2)
				{
					anims[animCount] = "jump_army";
					animCounters[animCount] = targetItem.army.ToString();
					animCount ++;
				}
				if(targetItem.energy > 0 && animCount < 2)
				{
					anims[animCount] = "jump_energy";
					animCounters[animCount] = targetItem.energy.ToString();
					animCount ++;
				}
				if(targetItem.stamina > 0 && animCount < 2)
				{
					anims[animCount] = "jump_stamina";
					animCounters[animCount] = targetItem.stamina.ToString();
					animCount ++;
				}
				if(targetItem.reputation > 0 && animCount < 2)
				{
					anims[animCount] = "jump_rep";
					animCounters[animCount] = targetItem.reputation.ToString();
					animCount ++;
				}
				if(targetItem.income > 0 && animCount < 2)
				{
					anims[animCount] = "jump_coins";
					animCounters[animCount] = targetItem.income.ToString();
					animCount ++;
				}
				if(targetItem.experience > 0 && animCount < 2)
				{
					anims[animCount] = "jump_xp";
					animCounters[animCount] = targetItem.experience.ToString();
					animCount ++;
				}
			}
			else
			{
				// Custom path: exactly one animation, built from the caller's icon and value.
				anims[animCount] = customIcon;
				animCounters[animCount] = customValue;
				animCount ++;
			}
			
			// With no positive attribute, no animation is set up. An unused second slot is passed
			// as empty strings.
			if(animCount > 0)
			{
				progessBarEvent.SetupAnimation(animCount, targetItem.uiCenter, targetItem.zDepth + 1, anims[0], animCounters[0], anims[1], animCounters[1]);
			}
		}
	}
	
	/// <summary>
	/// Ends the oldest queued bar and does nothing when the queue is empty. The bar is not
	/// destroyed here; it is only flagged readyForDestroy.
	/// </summary>
	public void StopProgressBar(int coinsEarned = 0, bool cancelAnimation = false)
	{
		if(allProgressBars.Count > 0)
		{
			GameObject progBar = allProgressBars[0];
			allProgressBars.RemoveAt(0);
			eProgressBar progessBarEvent = progBar.GetComponent<eProgressBar>();
			if(coinsEarned > 0)
			{
				progessBarEvent.CoinsValueOverride(coinsEarned.ToString());
			}
			if(cancelAnimation)
			{
				progessBarEvent.CancelAnimation();
			}
			progessBarEvent.readyForDestroy = true;
		}
	}
	
	public void DestroyAllProgressBars()
	{
		// The loop ends because each call removes one entry. Every bar is cancelled with no coin
		// override.
		while(allProgressBars.Count > 0)
		{
			StopProgressBar(0, true);
		}
	}
	
	public void ShowIncomeTimer(mIsoUIItemData targetItem)
	{
		Debug.Log("Showing income timer.");
		GameObject gameiIncomeBar = CreateGameObjectFromPrefab("TimeBar", isoUITransform);
		int maturityTime = 0;
		int startTime = 0;
		// A crop takes its maturity from its market item and its start from CropTimeStamp; other
		// items use their own timing fields.
		if(targetItem.cropMarketItem != null)
		{
			maturityTime = targetItem.cropMarketItem.maturityTime;
			startTime = targetItem.isoObject.CropTimeStamp;
		}
		else
		{
			maturityTime = targetItem.maturityTime;
			startTime = targetItem.startTime;
		}
		eIncomeBar incomeBarEvent = gameiIncomeBar.GetComponent<eIncomeBar>();
		// With destroyOnComplete true, the bar removes itself when time runs out. Unity's
		// destroyed-object null check then makes the null checks below skip it.
		incomeBarEvent.Initialize(maturityTime, startTime, true);
		gameiIncomeBar.transform.localPosition = targetItem.uiPivot;
		incomeBarEvent.barWidget.depth = targetItem.zDepth;
		incomeBarEvent.barBgWidget.depth = targetItem.zDepth - 1;
		incomeBarEvent.barIconWidget.depth = targetItem.zDepth + 1;
		incomeBarEvent.barLblWidget.depth = incomeBarEvent.barIconWidget.depth;
		lastIncomeBar = gameiIncomeBar;
		gameiIncomeBar.SetActive(true);
	}
	
	public void HideIncomeTimer()
	{
		if(lastIncomeBar != null)
		{
			DestroyObject(lastIncomeBar);
			lastIncomeBar = null;
		}
	}
	
	public void SetIncomeTimerVisibility(bool visibility)
	{
		if(lastIncomeBar != null)
		{
			lastIncomeBar.SetActive(visibility);
		}
	}
	
	public GameObject AddPrefabToIsoUI(string prefabName, Vector3 position)
	{
		GameObject prefab = CreateGameObjectFromPrefab(prefabName, isoUITransform);
		
		// Maps a point seen by the iso camera to viewport coordinates, then to a UI-camera world
		// point, then into isoUI's local frame. Its z is set to 0 to keep it on the UI plane.
		Vector3 viewPortPoint = gState.world.isoCamera.ScreenCamera.WorldToViewportPoint(position);
		Vector3 worldPoint = gState.world.uiCamera.camera.ViewportToWorldPoint(viewPortPoint);
		Vector3 localPosition = gState.world.isoUI.transform.InverseTransformPoint(worldPoint); 
		localPosition.z = 0;
		prefab.transform.localPosition = localPosition;
		
		return prefab;
	}
	
	private GameObject CreateGameObjectFromPrefab(string prefabName, Transform parentContainer)
	{
		GameObject prefab = GameObject.Instantiate(Resources.Load(prefabName)) as GameObject;
		AddToParent(prefab, parentContainer);
		return prefab;
	}
	
	private GameObject CreateGameObjectAsClone(GameObject originalObject, Transform parentContainer)
	{
		GameObject prefab = GameObject.Instantiate(originalObject) as GameObject;
		AddToParent(prefab, parentContainer);
		return prefab;
	}
	
	private void AddToParent(GameObject go, Transform parentContainer)
	{
		// Assigning parent keeps the world transform, so local position and scale are reset
		// afterwards to put the object at the container origin at unit size.
		go.transform.parent = parentContainer;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
	}

    public void ShowGeneralProgressBar(mIsoUIItemData targetItem, float time, string caption)
    {
		GameObject progBar = CreateGameObjectFromPrefab("IsoUIGeneralProgressBar", isoUITransform);

		eGeneralProgressBar progBarEvent = progBar.GetComponent<eGeneralProgressBar>();
		// Not queued or tracked: it runs for time seconds, notifies cIsoUI and destroys itself.
		progBarEvent.Initialize(time, caption, targetItem.isoObject);
		progBar.transform.localPosition = targetItem.uiPivot;
		progBarEvent.barWidget.depth = targetItem.zDepth;
		progBarEvent.barBgWidget.depth = targetItem.zDepth - 1;
    }

	/// <summary>
	/// Each Disable method turns off the UIButton and paints its sprite with the disabled color by
	/// hand. The matching Reset restores the default color and re-enables the button. The plant
	/// pair also stops or restarts the pulse tween.
	/// </summary>
	public void DisablePlantButton()
	{
		plantBtnUIButton.enabled = false;
		plantBtnSprite.color = plantBtnUIButton.disabledColor;
		plantBtnTweenScale.enabled = false;
	}

	public void ResetPlantButton()
	{
		plantBtnUIButton.ResetDefaultColor();
		plantBtnUIButton.enabled = true;
		plantBtnTweenScale.enabled = true;
	}

	public void DisableStoreButton()
	{
		storeBtnUIButton.enabled = false;
		storeBtnSprite.color = storeBtnUIButton.disabledColor;
	}
	
	public void ResetStoreButton()
	{
		storeBtnUIButton.ResetDefaultColor();
		storeBtnUIButton.enabled = true;
	}

	public void DisableSellButton()
	{
		sellBtnUIButton.enabled = false;
		sellBtnSprite.color = sellBtnUIButton.disabledColor;
	}
	
	public void ResetSellButton()
	{
		sellBtnUIButton.ResetDefaultColor();
		sellBtnUIButton.enabled = true;
	}

	public void DisableRotateButton()
	{
		rotateBtnUIButton.enabled = false;
		rotateBtnSprite.color = rotateBtnUIButton.disabledColor;
	}
	
	public void ResetRotateButton()
	{
		rotateBtnUIButton.ResetDefaultColor();
		rotateBtnUIButton.enabled = true;
	}

	public void DisablePlaceButton()
	{
		// The place pair acts only when the state changes, so repeated calls leave the color
		// untouched.
		if(placeBtnUIButton.enabled)
		{
			placeBtnUIButton.enabled = false;
			placeBtnSprite.color = placeBtnUIButton.disabledColor;
		}
	}
	
	public void ResetPlaceButton()
	{
		if(!placeBtnUIButton.enabled)
		{
			placeBtnUIButton.ResetDefaultColor();
			placeBtnUIButton.enabled = true;
		}
	}
}
