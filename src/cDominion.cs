/*
 * Controls the region (dominion) screen and switching between regions. Open creates the prefab
 * once, pushes it on the view stack, hides the HUD unless in spy mode and has Init fill the
 * rDominion arrays for each farm region. A region button sets region and calls RegionBtnClicked. A
 * region that is owned or is region 0 sets finalRegion and startTick and shows the loader; any
 * other opens an unlock dialog whose buy button sends a purchase to the market server. Later,
 * RemoveWaitViewAndLoadWorld applies a pending switch, and Close destroys the screen after two
 * end-of-frame waits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cDominion : Singleton<cDominion>
{
	/// <summary>
	/// Stops the prefab from being added twice; only the close coroutine clears it.
	/// </summary>
	public bool isOpen;
	
	/// <summary>
	/// Set by the eDominionClick handlers just before RegionBtnClicked; it also picks the unlock
	/// dialog text.
	/// </summary>
	public int region;
	
	/// <summary>
	/// The region that ScheduleLoadAnotherWorld writes to CurrentRegion.
	/// </summary>
	private int finalRegion;

	/// <summary>
	/// The last region passed to SelectRegion; BuyRegion reads its diamond price.
	/// </summary>
	private mIsoObjectExt selectedRegion;

	private GameObject dominionPrefab;

	private bool[] dominionPurchased = new bool[4];
	
	/// <summary>
	/// Five keys: index 0 labels the first button, and SetDominionUnlockDialogText picks from them
	/// by region.
	/// </summary>
	private string[] dominionLabelKeys = new string[] 
	{	"KEY_FAIRWOODS", 
		"KEY_ALDSHORE", 
		"KEY_NEWCREST", 
		"KEY_WINTERMOTH", 
		"KEY_STONELAND"
	};
	
	private int levels = cData.Instance.PlayerData.Level;

	/// <summary>
	/// Static flag for a switch that is waiting; RemoveWaitViewAndLoadWorld acts only while it is
	/// set and clears it.
	/// </summary>
	private static bool startTick = false;
	
    public void Open()
    {
		// Init runs on every Open, even when the screen already exists.
		if (!isOpen)
		{
			dominionPrefab = NGUITools.AddChild(UICamera.mainCamera.gameObject, Resources.Load("Dominion") as GameObject);
			cViewStack.Instance.PushView(dominionPrefab, Close);
		}

		isOpen = true;

		if(!cData.Instance.GameData.IsSpyMode)
		{
			cHUD.Instance.DisableHud();
		}

		Init();
    }
	
	void Init()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_DOMINION", rDominion.Instance.dominionMainLabel);
		
		// Every rDominion array indexed by i needs at least one entry per farm region, and
		// selectDominionLabel needs one more, because entry 0 takes the first key and entry i+1
		// takes region i's name.
		for(int i = 0; i < cData.Instance.GameData.FarmRegions.Count; i++)
		{
			var regionObj = cData.Instance.GameData.FarmRegions[i] as mIsoObjectExt;

			if(cData.Instance.GameData.IsSpyMode)
			{
				DominionSpyView(regionObj, i);
			}
			else if(cData.Instance.PlayerData.Level >= regionObj.UnlockLevel)
			{
				rDominion.Instance.locks[i].SetActive(false);
				rDominion.Instance.dominionMap[i].SetActive(true);
				rDominion.Instance.levels[i].SetActive(false);
				
				// An unlocked but unowned region shows its diamond price.
				if(!isPurchased(regionObj))
				{
					rDominion.Instance.dimonds[i].SetActive(true);
					UILabel dimondText = rDominion.Instance.dimonds[i].GetComponentInChildren<UILabel>();
					dimondText.text = regionObj.Diamonds.ToString();
				}
				else
				{
					rDominion.Instance.dimonds[i].SetActive(false);
				}

				rDominion.Instance.selectDominionBtn[i].SetActive(true);
				rDominion.Instance.selectDominionDisableBtn[i].SetActive(false);
			}
			
			if(i == 0)
				Singleton<cLocale>.Instance.SetLabelString(dominionLabelKeys[i], rDominion.Instance.selectDominionLabel[i]);
			
			rDominion.Instance.selectDominionLabel[i+1].text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(regionObj.MultiLingualItemName, regionObj.ItemName);
			Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL", rDominion.Instance.levelsToUnlockText[i]);
			rDominion.Instance.levelsToUnlock[i].text = regionObj.UnlockLevel.ToString();
		}

		UpdateCrownPosition(cData.Instance.GameData.CurrentRegion);
	}

	void DominionSpyView(mIsoObjectExt regionObj, int i)
	{
		rDominion.Instance.locks[i].SetActive(false);
		rDominion.Instance.levels[i].SetActive(false);
		rDominion.Instance.dimonds[i].SetActive(false);
		rDominion.Instance.selectDominionBtn[i].SetActive(false);
		rDominion.Instance.selectDominionDisableBtn[i].SetActive(false);
		
		// In spy mode everything is hidden first, and only owned regions get their button, map and
		// label back.
		NGUITools.SetActive(rDominion.Instance.selectDominionLabel[i + 1].gameObject, false);

		if(isPurchased(regionObj))
		{

			rDominion.Instance.selectDominionBtn[i].SetActive(true);
			rDominion.Instance.dominionMap[i].SetActive(true);
			NGUITools.SetActive(rDominion.Instance.selectDominionLabel[i + 1].gameObject, true);
		}
	}
	
	public void RegionBtnClicked()
	{
		// Clicking the current region does nothing.
		if(region == cData.Instance.GameData.CurrentRegion)
		{
			return;
		}
		// Progress bars are removed and EditPlistWithObject runs before either a switch or the
		// unlock dialog.
		cIsoUI.Instance.DestroyAllProgressBars();

		cIso.Instance.EditPlistWithObject();
		
		if(region == 0)
		{
			finalRegion = region;
			startTick = true;
			// In test mode no loader is shown, and the switch waits for
			// RemoveWaitViewAndLoadWorld.
			if(!cData.Instance.GameData.IsTestMode)
			{
				SNSLoader.Instance.Show();
			}
		}
		else
		{
			mIsoObjectExt regionObj = null;
			// Regions are matched by RegionID, and if none matches, the click has no further
			// effect.
			for(int i = 0; i < cData.Instance.GameData.FarmRegions.Count; i++)
			{
				regionObj = cData.Instance.GameData.FarmRegions[i] as mIsoObjectExt;
				if(regionObj.RegionID == region)
				{
					SelectRegion(regionObj);
					break;
				}
			}
		}
	}
	
	void SelectRegion(mIsoObjectExt regionObj)
	{
		selectedRegion = regionObj;

		if(isPurchased(regionObj))
		{
			finalRegion = regionObj.RegionID;
			startTick = true;
			if(!cData.Instance.GameData.IsTestMode)
			{
				SNSLoader.Instance.Show();
			}
		}
		else
		{
			// Spy mode cannot open the unlock dialog.
			if(cData.Instance.GameData.IsSpyMode)
			{
				return;
			}
			NGUITools.SetActive(rDominion.Instance.dominionDialog, true);
			cViewStack.Instance.PushView(rDominion.Instance.dominionDialog, CancelDialogClicked);
			Singleton<cLocale>.Instance.SetLabelString("KEY_UNLOCK", 
				rDominion.Instance.dominionDialogOkLabel);

			// Raised by 10 here and lowered by 10 in CancelDialogClicked, so opens and cancels
			// must pair up.
			NGUITools.AdjustDepth(rDominion.Instance.dominionBlocker, 10);
			SetDominionUnlockDialogText(selectedRegion);
		}
	}

	/// <summary>
	/// Region 0 always counts as owned; any other region is owned when the player's counter for its
	/// ItemID is positive, and null never is.
	/// </summary>
	bool isPurchased(mIsoObjectExt regionObj)
	{
		if(regionObj == null)
			return false;

		if(regionObj.RegionID == 0)
			return true;
		if(cData.Instance.PlayerData.ItemCounterDic.GetValue(regionObj.ItemID) > 0)
		{
			return true;
		}
		
		return false;
	}

	void LoadAnotherWorld()
	{
		cGame.Instance.CreateAndDestroyIsoWorld();
	}
	
	void ScheduleLoadAnotherWorld()
	{
		// The region and the plist name are set before the world is rebuilt.
		cData.Instance.GameData.CurrentRegion = finalRegion;
		if(cData.Instance.GameData.IsSpyMode)
		{
			cData.Instance.GameData.PlistName = "VisitPlayer";
		}
		else
		{
			cData.Instance.GameData.PlistName = "CurrentPlayer.plist";
		}
		
		LoadAnotherWorld();
	}
	
	public void RemoveWaitViewAndLoadWorld()
	{
		if(startTick)
		{
			// The flag is cleared first, so repeated calls do nothing; then the screen is closed,
			// the catalog cleared, the world loaded and the loader hidden.
			startTick = false;
			Close();
			cCatalog.Instance.Clear();
			ScheduleLoadAnotherWorld();
			SNSLoader.Instance.Hide();	
		}
	}
	
	public void BuyRegion()
	{
		// With gems at least equal to the price, the loader is shown and the purchase is sent;
		// otherwise the need-diamonds dialog opens.
		if(cData.Instance.PlayerData.Gems >= selectedRegion.Diamonds)
		{
			Singleton<SNSLoader>.Instance.Show();
			cMarketServer.Instance.DoPurchase(selectedRegion, 0, 1);
		}
		else
		{
			cNeedCurrency.Instance.ShowNeedDiamondsDlg();
		}
	}
	
	void SetDominionUnlockDialogText(mIsoObjectExt regionObj)
	{
		// Region 0 gets no text. Regions 1 and 2 use keys 1 and 2, region 3 uses key 4 and region
		// 4 uses key 3; the localized name and the diamond price then fill FMT_NAME and FMT_GEMS.
		if(region != 0)
		{
			if(region == 3)
				Singleton<cLocale>.Instance.SetLabelString(dominionLabelKeys[region + 1], 
					rDominion.Instance.unlockDominionText);
			else if(region == 4)
				Singleton<cLocale>.Instance.SetLabelString(dominionLabelKeys[region - 1], 
					rDominion.Instance.unlockDominionText);
			else
				Singleton<cLocale>.Instance.SetLabelString(dominionLabelKeys[region], 
					rDominion.Instance.unlockDominionText);

			Dictionary<string,string> tokens = new Dictionary<string,string>();
			tokens.Add("FMT_NAME", rDominion.Instance.unlockDominionText.text);
			tokens.Add("FMT_GEMS", regionObj.Diamonds.ToString());
			rDominion.Instance.unlockDominionText.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_UNLOCK_DOMINION", tokens);

		}
	}
	
	void UpdateCrownPosition(int region)
	{
		// Region 0 uses a fixed position, region 3 uses locks[3], region 4 uses locks[2], and any
		// other uses locks[region - 1], so region 1 uses locks[0].
		if(region == 0)
		{
			rDominion.Instance.currentCrown.transform.localPosition = new Vector3(-7f, 63f, 0f);
		}
		else if(region == 3)
			rDominion.Instance.currentCrown.transform.localPosition = rDominion.Instance.locks[region].transform.localPosition;
		else if(region == 4)
			rDominion.Instance.currentCrown.transform.localPosition = rDominion.Instance.locks[region - 2].transform.localPosition;
		else
			rDominion.Instance.currentCrown.transform.localPosition = rDominion.Instance.locks[region - 1].transform.localPosition;
	}
	
	public void Close()
    {
		// The HUD comes back outside spy mode, matching how Open hid it.
		if(!cData.Instance.GameData.IsSpyMode)
		{
			cHUD.Instance.EnableHud();
		}
		CloseNextFrame();
	}
	
	public void CancelDialogClicked()
	{
		NGUITools.SetActive(rDominion.Instance.dominionDialog, false);
		NGUITools.AdjustDepth(rDominion.Instance.dominionBlocker, -10);
	}

	void CloseNextFrame()
	{
		StartCoroutine(CloseNextFrameCoroutine(rDominion.Instance.gameObject));
	}
	
	IEnumerator CloseNextFrameCoroutine(GameObject go)
	{
		// Until both frames pass, isOpen stays true, so an Open during the wait reuses the screen
		// about to be destroyed.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		isOpen = false;
		Destroy(go);
		GenericHelper.FreeMemory();
	}
}
