/*
 * Controls the hub quest HUD. Taps arrive from eHubHUD, and DoQuest filters them through the busy
 * flags. CheckConditionsAndPerformQuest then checks energy, army and scores in a fixed order and
 * either opens the matching dialog or sends the quest to cHubServer. cHubHUDView draws the strips
 * and reports lower HUD animation state back through the public properties. currentQuest must be
 * set by ShowLowerHud(true, ...) or UpdateLowerHUD before an attempt, and closing the HUD or
 * sliding the strip down clears it.
 */
using UnityEngine;
using Debug = DebugUtility.Debug;

public class cHubHUD : Singleton<cHubHUD>
{
	private mQuest currentQuest;
	private int itemRequiredCount;
	private bool isLowerHUDAnimationInProgress;
	/// <summary>
	/// Set while an attempt is being checked or sent; DoQuest rejects taps while it is true.
	/// </summary>
	private bool isQuestAttemptCalculationInProgress;
	/// <summary>
	/// Set from outside while the map plays the attempt animation; a tap during it ends the
	/// animation instead of starting an attempt.
	/// </summary>
	private bool isQuestAttemptIsoAnimationInProgress;
	/// <summary>
	/// Records that a tap already asked to end the running animation, so a further tap is rejected.
	/// </summary>
	private bool isQuestAnimationBeingForcefullyEnded;
	/// <summary>
	/// Counts attempts made in tutorial mode; OpenHUD does not reset it.
	/// </summary>
	private int tutorialQuestAttemptCount;

	protected cHubHUD()
	{

	}

	public void OpenHUD()
	{
		// Denizens are removed while the HUD is open and recreated in CloseHUD.
		Singleton<cDenizenMap>.Instance.DestroyDenizens();
		isLowerHUDAnimationInProgress = false;
		isQuestAttemptCalculationInProgress = false;
		isQuestAttemptIsoAnimationInProgress = false;
		isQuestAnimationBeingForcefullyEnded = false;
		Singleton<cHubHUDView>.Instance.Open();
	}

	private void CloseHUD()
	{
		Singleton<cDenizenMap>.Instance.CreateDenizens();
		currentQuest = null;
		Singleton<cHubHUDView>.Instance.Close();
		Singleton<cHubMapPanel>.Instance.Close();
	}
	
	/// <summary>
	/// Returns to the zone view and is ignored while the chest drop animation runs; the cleared
	/// IsHubMapOpenedPreviously is saved before the HUD closes.
	/// </summary>
	public void Back()
	{
		if(Singleton<cHubMapPanel>.Instance.IsChestDropAnimationInProgress == false)
		{
			Singleton<cAudio>.Instance.FadeBgmToVolume(1f, 1f);
			Singleton<cPlayerPrefs>.Instance.IsHubMapOpenedPreviously = false;
			Singleton<cPlayerPrefs>.Instance.SavePrefs();
			CloseHUD();
			Singleton<cZone>.Instance.OpenZoneView();
		}
	}
	
	/// <summary>
	/// Leaves the hub without reopening the zone view: it restarts the isometric map music and
	/// drops the zone and continent data models.
	/// </summary>
	public void Close()
	{
		if(Singleton<cHubMapPanel>.Instance.IsChestDropAnimationInProgress == false)
		{
			Singleton<cAudio>.Instance.FadeBgmToVolume(1f, 1f);

			CloseHUD();
			Singleton<cPlayerPrefs>.Instance.SavePrefs();
			Singleton<cAudio>.Instance.PlayBgmIsomap();
			Singleton<cZone>.Instance.ClearZoneDataModels();
			Singleton<cContinent>.Instance.ClearContinentDataModels();
		}
	}
	
	/// <summary>
	/// Any running slide-up tagged LOWER_HUD_ANIMATION is killed first so the new selection starts
	/// from a settled strip.
	/// </summary>
	public void ShowLowerHud(bool shouldShow, mQuest quest)
	{
		isQuestAnimationBeingForcefullyEnded = false;
		currentQuest = quest;
		Singleton<cHubHUDView>.Instance.KillAnimation("LOWER_HUD_ANIMATION");
		
		if(shouldShow == true)
		{
			Singleton<cHubHUDView>.Instance.UpdateAndSlideUpTheLowerHUD(currentQuest);// UI_CHANGE
		}
		else
		{
			Singleton<cHubHUDView>.Instance.SlideDownLowerHud();
			RemoveAllQuestRelatedStuff();
		}
	}

	private void RemoveAllQuestRelatedStuff()
	{
		currentQuest = null;
	}
	

	
	public void UpdateHubHUD()
	{
		Singleton<cHubHUDView>.Instance.UpdateHUDResources();
	}
	
	public void DoQuest()
	{
		// Flood Prevention
		if(Singleton<cHubMapPanel>.Instance.IsChestDropAnimationInProgress == true
		   || isQuestAttemptCalculationInProgress == true)
		{
			Debug.Log ("Rejected");
			return;
		}

		// Destroy the Fx if it exist
		Singleton<cHubMapPanel>.Instance.DestroyEnergyFX();

		// Check if an animation is already in progress 
		if(isQuestAttemptIsoAnimationInProgress == true)
		{
			// The first tap during the attempt animation stops the gold drop early without
			// starting an attempt; a second tap is rejected until the state is reset.
			if(isQuestAnimationBeingForcefullyEnded == false)
			{
				Debug.Log ("Destroying");
				isQuestAnimationBeingForcefullyEnded = true;
				Singleton<cHubMapPanel>.Instance.StopGoldDropAnimation(true);
			}
			else
			{
				Debug.Log ("Rejected 2");
				return;
			}
		}
		else
		{
			Debug.Log ("Accepted");
			CheckConditionsAndPerformQuest();
		}
	}
	
	/// <summary>
	/// Stops at the first requirement the player lacks, and each failure path clears the
	/// calculation flag so the next tap is accepted. Example: RequiredArmySize 10 with ArmyCount 7
	/// passes the energy checks and asks for 3 soldiers, with OpenArmyMarket as the action.
	/// </summary>
	public void CheckConditionsAndPerformQuest()
	{
		isQuestAttemptCalculationInProgress = true;
		isQuestAnimationBeingForcefullyEnded = false;

		// The cap is checked before current energy because a refill can't help when the cap itself
		// is below the cost.
		if(Singleton<cData>.Instance.PlayerData.EnergyCap < currentQuest.RequiredEnergy)
		{
			string messageString1 = Singleton<cLocale>.Instance.GetString("KEY_ENERGY_REQUIRED") + "!";
			string messageString2 = Singleton<cLocale>.Instance.GetString("KEY_ENERGY_REQUIRED_MESSAGE");
			string energyText = Singleton<cData>.Instance.PlayerData.Energy.ToString()
				+ "/" + Singleton<cData>.Instance.PlayerData.EnergyCap.ToString();
			Singleton<cHubMapPanel>.Instance.Enable2DCameraEventType(false);
			
			Singleton<cCommonDialogWithImage>.Instance.ShowText(messageString1, messageString2, "energyImage", 
			                                                    energyText);
			isQuestAttemptCalculationInProgress = false;
		}
		else if(Singleton<cData>.Instance.PlayerData.Energy < currentQuest.RequiredEnergy)
		{
			Singleton<cHubMapPanel>.Instance.Enable2DCameraEventType(false);
			Singleton<cRefillDialogView>.Instance.Open();
			Singleton<cRefillDialogView>.Instance.ShowEnergyRefill();
			isQuestAttemptCalculationInProgress = false;
		}
		else if(Singleton<cData>.Instance.PlayerData.ArmyCount < currentQuest.RequiredArmySize)
		{
			int diffenceSoldiers = currentQuest.RequiredArmySize - Singleton<cData>.Instance.PlayerData.ArmyCount;
			Singleton<cHubMapPanel>.Instance.Enable2DCameraEventType(false);
			Singleton<cNeedSoldiersDlg>.Instance.Show(diffenceSoldiers, OpenArmyMarket);
			isQuestAttemptCalculationInProgress = false;
		}
		else if(Singleton<cData>.Instance.PlayerData.AttackScore < currentQuest.RequiredAttack
		        || Singleton<cData>.Instance.PlayerData.DefenseScore < currentQuest.RequiredDefense)
		{
			Singleton<cRequiredItemView>.Instance.Open(currentQuest.RequiredAttack, 
			                                            currentQuest.RequiredDefense,
			                                            Singleton<cData>.Instance.PlayerData.AttackScore,
			                                            Singleton<cData>.Instance.PlayerData.DefenseScore);
			isQuestAttemptCalculationInProgress = false;
		}
		else
		{
			Singleton<cAudio>.Instance.PlaySfxDoQuest();

			// On this path the flag stays set, so taps are rejected until
			// IsQuestAttemptCalculationInProgress is cleared. In tutorial mode, attempts one and
			// two log analytics steps; from the third on, the method returns before the server
			// call.
			if(Singleton<cTutorial>.Instance.IsTutorialMode() == true)
			{
				tutorialQuestAttemptCount += 1;
				if(tutorialQuestAttemptCount > 2)
				{
					return;
				}
				else if(tutorialQuestAttemptCount == 1)
				{
					Singleton<cAnalytics>.Instance.LogEvent("Tut:6 Tap Job");
				}
				else if(tutorialQuestAttemptCount == 2)
				{
					Singleton<cAnalytics>.Instance.LogEvent("Tut:7 Do Job again");
				}
			}
			
			Singleton<cHubServer>.Instance.PerformQuest(currentQuest.ItemID.ToString());
			Singleton<cHubMapPanelView>.Instance.StartProgressBar();
		}
	}

	public void OpenArmyMarket()
	{
		Singleton<cHubMapPanel>.Instance.Enable2DCameraEventType(false);
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.armyMarket);
	}
	
	/// <summary>
	/// difference is the number of attempts still needed. With AttemptCount1 5, UserAttempts 5
	/// gives 0 and the completed strip; UserAttempts 3 gives 2 and an attempted strip that flips
	/// back by itself.
	/// </summary>
	public void UpdateLowerHUD(int rewardedGold, int rewardedExp, mQuest quest)
	{
		currentQuest = quest;
		int difference = currentQuest.AttemptCount1 - (int)currentQuest.UserAttempts;
		Singleton<cHubHUDView>.Instance.FlipQuestStrip(difference, rewardedGold, rewardedExp, currentQuest);
	}
	
	/// <summary>
	/// Needed after a completed quest, because FlipQuestStrip flips back on its own only for a
	/// non-zero difference.
	/// </summary>
	public void FlipBackToOriginalStrip()
	{
		Singleton<cHubHUDView>.Instance.FlipBackToNormalQuestStrip(currentQuest);
	}
	
	public void BlockHubMap(bool shouldBlock)
	{
		Singleton<cHubHUDView>.Instance.BlockMap(shouldBlock);
	}
	
	public bool IsLowerHUDAnimationInProgress
	{
		get
		{
			return isLowerHUDAnimationInProgress;
		}

		set
		{
			isLowerHUDAnimationInProgress=value;
		}
	}

	public bool IsQuestAttemptIsoAnimationInProgress
	{
		get
		{
			return isQuestAttemptIsoAnimationInProgress;
		}
		
		set
		{
			isQuestAttemptIsoAnimationInProgress=value;
		}
	}
		
	public bool IsQuestAttemptCalculationInProgress
	{
		get
		{
			return isQuestAttemptCalculationInProgress;
		}
		
		set
		{
			isQuestAttemptCalculationInProgress=value;
		}
	}
	
	public int TutorialQuestAttemptCount
	{
		get
		{
			return tutorialQuestAttemptCount;
		}
		
		set
		{
			tutorialQuestAttemptCount=value;
		}
	}
}
