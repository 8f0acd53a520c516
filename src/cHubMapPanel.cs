/*
 * Drives the hub map screen: opening and closing it, building the sorted quest list for the
 * current hub, processing a quest attempt's result, and handing rewards to the reward and hub
 * completion screens. Most visual work is passed to cHubMapPanelView, cHubHUD and other
 * singletons. Open must run first, since it sets the hub that LoadHubSpecificQuests filters on and
 * the camera that Enable2DCameraEventType changes. LoadLowerHUD stores the selected quest number,
 * which UpdateHubMap and CheckAndDropChestIfNeeded later use to find the quest. A counter of open
 * dialogs decides when the NGUI camera goes back to 2D events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cHubMapPanel : Singleton<cHubMapPanel> {

	private mHub currentHub;
	/// <summary>
	/// One-based position of the selected quest in hubSpecificQuests, set by LoadLowerHUD.
	/// </summary>
	private int currentQuestNumber;

	private List<mQuest> hubSpecificQuests;

	/// <summary>
	/// Set only through the IsQuestOpen setter and cleared by Close; it gates the energy refill
	/// animation and the camera toggling from RunRefillEnergyAnimationAndCheckEventType.
	/// </summary>
	private bool isQuestOpen;
	private bool isQuestCompleted;
	private bool isHeroAwardedOnQuestCompletion;

	private mHero rewardedHero;

	private mHero hubCompletionRewardHero;

	private int rewardedGold;
	private int chestRewardedGold;
	private int hubCompletionRewardedGem;
	private mIsoObjectExt hubCompletionRewardedItem;

	private bool isChestDropAnimationInProgress;
	private bool isProgressBarAnimationInProgress;
	private bool isCharacterMoving;

	private bool isHubCompleted;
	
	private UICamera currentCamera;

	/// <summary>
	/// Number of dialogs currently covering the map; the camera returns to 2D events only when it
	/// falls back to zero.
	/// </summary>
	private int dialogStackCount;
	private bool ignoreCollision=true;

	public void Open(mHub hub)
	{	


		Singleton<cAudio>.Instance.FadeBgmToVolume(0.4f, 0.5f);
		
		if(!Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			Singleton<cPlayerPrefs>.Instance.IsHubMapOpenedPreviously = true;		
		}


		// Clearing the count here makes the call at the end of Open switch the camera to 2D events
		// and enable pinch and pan.
		dialogStackCount = 0;

		isQuestCompleted = false;
		isHeroAwardedOnQuestCompletion = false;
		isChestDropAnimationInProgress = false;
		isProgressBarAnimationInProgress = false;
		isCharacterMoving = false;

		currentHub = hub;
		currentCamera = UICamera.mainCamera.GetComponent<UICamera>();

		// The field starts true and stays false from the first Open on; it is read through
		// IgnoreCollision.
		ignoreCollision=false;


		// Needs currentHub, which is set just above.
		LoadHubSpecificQuests();

		

		Singleton<cHubMapPanelView>.Instance.Open(currentHub.ItemName);

		Enable2DCameraEventType(true);
	}

	public void Close()
	{
		isQuestOpen = false;

		// The count is cleared and then raised to 1 by the call below, which leaves the camera in
		// 3D event mode with pinch and pan disabled.
		dialogStackCount = 0;

		currentHub = null;
		
		Enable2DCameraEventType(false);

		Singleton<cHubMapPanelView>.Instance.Close();
	}

	private void LoadHubSpecificQuests()
	{
		// Rebuilt from scratch on each call by scanning every quest in the game data and keeping
		// those whose HubID matches the current hub's ItemID.
		hubSpecificQuests = new List<mQuest>();

		foreach (KeyValuePair<string, mQuest> kvPair in Singleton<cData>.Instance.GameData.QuestItems)
		{
			mQuest quest= kvPair.Value;

			if(quest.HubID == currentHub.ItemID)
			{
				hubSpecificQuests.Add(quest);
			}
		}

		if(hubSpecificQuests.Count > 0)
		{
			SortJobsOnLevelAndSortOrder();
		}
	}

	public void SortJobsOnLevelAndSortOrder()
	{
		// Orders by UnlockLevel, then by SortOrder for equal levels; List.Sort is not stable, so
		// quests equal on both keys may come out in any order.
		hubSpecificQuests.Sort((a,b)=>
		{
			int firstKeyCompareValue=a.UnlockLevel.CompareTo(b.UnlockLevel);

			if(firstKeyCompareValue==0)
			{
				return a.SortOrder.CompareTo(b.SortOrder);
			}

			return firstKeyCompareValue;
		});
	}


	public void WalkCharacter(int tileTapped)
	{	
		// Taps are ignored while the chest drop, progress bar or lower HUD animation runs.
		if(isChestDropAnimationInProgress || isProgressBarAnimationInProgress || Singleton<cHubHUD>.Instance.IsLowerHUDAnimationInProgress)
		{
			return;
		}

		isCharacterMoving = false;

		Singleton<cHubMapPanelView>.Instance.SetUpPathAndMoveCharacter(tileTapped);

	}

	public bool IgnoreCollision
	{
		get{ return ignoreCollision;}
	}

	public List<mQuest> HubSpecificQuests 
	{
		get 
		{
			return hubSpecificQuests;
		}
	}
	
	public bool IsQuestOpen 
	{
		get 
		{
			return isQuestOpen;
		}
		set
		{
			isQuestOpen = value;
		}
	}

	public bool IsProgressBarAnimationInProgress
	{
		get 
		{
			return isProgressBarAnimationInProgress;
		}
		set
		{
			isProgressBarAnimationInProgress = value;
		}
	}

	public bool IsChestDropAnimationInProgress 
	{
		get 
		{
			return isChestDropAnimationInProgress;
		}
		set
		{
			isChestDropAnimationInProgress = value;
		}
	}
	
	public bool IsCharacterMoving
	{
		get
		{
			return isCharacterMoving;
		}
		
		set
		{
			isCharacterMoving = value;
		}
	}

	public void LoadLowerHUD(bool show, int questNumber)
	{
		if(show)
		{	
			currentQuestNumber = questNumber;

			// questNumber is one-based: quest 1 is element 0 of the sorted list.
			mQuest quest= Singleton<cHubMapPanel>.Instance.HubSpecificQuests[currentQuestNumber - 1];

			Singleton<cHubHUD>.Instance.ShowLowerHud(true, quest);
		}
		else
		{
			Singleton<cHubHUD>.Instance.ShowLowerHud(false, null);
		}
	}

	public void ResetCharacterPosition()
	{
		Singleton<cHubMapPanelView>.Instance.ResetCharacterPosition();
	}

	public void UpdateHubMap(int chestRewardGold, int rewardGold, int rewardExp, bool isHeroRewarded, mHero hero, Dictionary<string, object> userData, bool isHubComplete, int hubCompletionGem = 0, mHero hubCompletionHero = null, mIsoObjectExt hubCompletionItem = null)
	{
		// The list is reloaded so the quest read below comes from current game data; the index
		// relies on the same sort order as when LoadLowerHUD stored currentQuestNumber.
		LoadHubSpecificQuests();

		// These values are kept for ShowQuestRewardScreen and ShowHubCompletionScreen, which run
		// later.
		isHeroAwardedOnQuestCompletion =  isHeroRewarded;
		rewardedHero = hero;
		
		rewardedGold = rewardGold;
		chestRewardedGold = chestRewardGold;
		
		isHubCompleted = isHubComplete;
		
		hubCompletionRewardedGem = hubCompletionGem;
		hubCompletionRewardHero = hubCompletionHero;
		hubCompletionRewardedItem = hubCompletionItem;
		
		mQuest quest = Singleton<cHubMapPanel>.Instance.HubSpecificQuests[currentQuestNumber - 1];
		
		// The quest counts as completed only when no attempts remain; with AttemptCount1 3 and
		// UserAttempts 2, one remains, so isQuestfail is set and the post-attempt animation plays.
		int userAttemptsLeft = quest.AttemptCount1 - (int)quest.UserAttempts;
		bool isQuestfail = false;
		
		if(userAttemptsLeft == 0)
		{
			isQuestCompleted = true;
			
			Singleton<cHubMapPanelView>.Instance.RunCharacterQuestCompleteAnimation();

			Singleton<cAnalytics>.Instance.LogEvent("Job",Singleton<cData>.Instance.PlayerData.Level);
		
		}
		else
		{
			isQuestCompleted = false;
			isQuestfail = true;

			Singleton<cHubMapPanelView>.Instance.RunCharacterPostQuestAttemptAnimation();					
		}
		

		// User data is applied after the completion check, so that check uses the quest values
		// from before userData.
		if(userData != null)
		{
			Singleton<cData>.Instance.UpdateUserData(userData,isQuestfail);
		}
		
		Singleton<cHubMapPanelView>.Instance.UpdateMapAndStopProgressBar(rewardedGold, rewardExp);
		Singleton<cHubHUD>.Instance.UpdateLowerHUD(rewardedGold, rewardExp, quest);
	}

	public void CheckAndDropChestIfNeeded()
	{
		mQuest quest = Singleton<cHubMapPanel>.Instance.HubSpecificQuests[currentQuestNumber - 1];

		// The flag blocks a second drop until it is cleared through
		// IsChestDropAnimationInProgress.
		if(isQuestCompleted)
		{
			if(isChestDropAnimationInProgress)
			{
				return;
			}

			isChestDropAnimationInProgress = true;
			Singleton<cHubMapPanelView>.Instance.DropChest();
		}
	
	}
	public void ShowQuestRewardScreen()
	{
		if(Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			// Passes the rewarded hero's name, or an empty string when no hero was rewarded.
			Singleton<cTutorial>.Instance.QuestComplete(rewardedHero != null ? rewardedHero.GetHeroName() : string.Empty);
		}

		Singleton<cQuestRewardPanel>.Instance.Open(rewardedHero, chestRewardedGold, isHubCompleted);
	}

	public void RunRefillEnergyAnimationAndCheckEventType(bool shouldEnable)
	{
		CheckForHubMapOpenedAndEnable2DCameraEventType(shouldEnable);

		// Both the camera toggle and the refill animation happen only while a quest is open.
		if(isQuestOpen)
		{
			RunEnergyRefillAnimation();
		}
	}

	public void ShowHubCompletionScreen()
	{
		Singleton<cHubCompletionView>.Instance.Open(hubCompletionRewardedGem, hubCompletionRewardHero, hubCompletionRewardedItem);	
	}

	public void CheckForHubMapOpenedAndEnable2DCameraEventType(bool shouldEnable)
	{

		if(isQuestOpen)
		{
			Enable2DCameraEventType(shouldEnable);	
		}
	}

	public UICamera CurrentCamera
	{
		get
		{
			return currentCamera;
		}
		
		set
		{
			currentCamera = value;
		}

	}

	/// <summary>
	/// Works as a stack of dialogs: false pushes one and switches the camera to 3D events, true
	/// pops one without going below zero and returns to 2D events only at zero. With two dialogs
	/// open the count is 2; closing one leaves 1 and 3D events, closing the second gives 0 and 2D
	/// events.
	/// </summary>
	public void Enable2DCameraEventType(bool shouldEnable)
	{
		if(shouldEnable)
		{
			if(dialogStackCount > 0)
			{
				dialogStackCount--;

				DebugUtility.Debug.Log("Stack Count = " + dialogStackCount);
			}

			if(dialogStackCount == 0)
			{
				currentCamera.eventType = UICamera.EventType.UI_2D;
			}
		}
		else
		{
			dialogStackCount++;

			DebugUtility.Debug.Log("Stack Count = " + dialogStackCount);

			currentCamera.eventType = UICamera.EventType.UI_3D;
		}

		// Pinch and pan follow shouldEnable on every call, whatever the count.
		Singleton<cHubMapPanelView>.Instance.EnablePinchPan(shouldEnable);
	}

	public void StopGoldDropAnimation(bool shouldPerformQuest)
	{
		Singleton<cHubMapPanelView>.Instance.StopGoldDropAnimation(shouldPerformQuest);
	}

	public void UpdateMap()
	{
		Singleton<cHubMapPanelView>.Instance.UpdateMapTiles();
	}

	public void EnableTiles()
	{
		Singleton<cHubMapPanelView>.Instance.EnablePathTiles();
	}

	public void RunEnergyRefillAnimation()
	{
		Singleton<cHubMapPanelView>.Instance.RunEnergyRefillParticleAnimation();
	}

	public void UpdateHubCompletionGoal(int hubID, bool isCompleted)
	{
		// The goal receives the number of quests completed in this hub along with the completion
		// flag.
		int numberOfQuestsCompleted = Singleton<cZone>.Instance.NumberOfQuestsCompleted(hubID);
		
		Singleton<cGoalsUpdate>.Instance.Update_GOAL_JOB(hubID, numberOfQuestsCompleted, isCompleted);
	}

	public void DestroyEnergyFX()
	{
		Singleton<cHubMapPanelView>.Instance.DestroyEnergyFX();
	}
	
}
