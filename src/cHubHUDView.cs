/*
 * Builds and animates the hub HUD from the HubHUD prefab, driven by cHubHUD. Open instantiates the
 * prefab under the HUD camera, registers cHubHUD.Back on the view stack and caches its rHubHUD
 * references, which the other methods use until Close destroys them. The lower quest strip slides
 * up and down with DOTween sequences on whichever background, normal or locked, is current. After
 * an attempt, the normal strip flips to a result strip and back by scaling each on Y.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class cHubHUDView : Singleton<cHubHUDView>
{
	private rHubHUD hubHUDRef;
	/// <summary>
	/// Background being animated, normal or locked; null once the strip has slid down.
	/// </summary>
	private UISprite animateableLowerHUDBackground;	
	/// <summary>
	/// Result strip, completed or attempted, shown by the last flip.
	/// </summary>
	private UITexture questStripToBeReplaced;
	/// <summary>
	/// Limits SlideDownLowerHud to one run per slide-up.
	/// </summary>
	private bool isLowerHUDAlreadySlidedDown = false;
	private float boxX = 48f;
	private float boxY = 48f;
	
	// Constructor
	protected cHubHUDView() 
	{
		
	}
	
	public void Open()
	{
		GameObject theHubHUDRef = Instantiate(Resources.Load("HubHUD")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(theHubHUDRef, Singleton<cHubHUD>.Instance.Back);
		theHubHUDRef.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		theHubHUDRef.transform.localPosition = Vector3.zero;
		theHubHUDRef.transform.localScale = Vector3.one;
		
		// Mapping the reference
		hubHUDRef = theHubHUDRef.GetComponent<rHubHUD>();
		
		isLowerHUDAlreadySlidedDown = false;
		UpdateHUDResources();
		
		Singleton<cHubMapPanel>.Instance.IsQuestOpen = true;
		
		// Top HUD width is set in UIRoot virtual units: a 1920x1080 screen with activeHeight 640
		// gives 1920 * 640 / 1080 ≈ 1137.8, truncated to 1137.
		UIRoot rootReference = UICamera.mainCamera.transform.parent.GetComponent<UIRoot>();
		hubHUDRef.topHUD.width = 
		(int)(Screen.width *((float)rootReference.activeHeight/(float)Screen.height));

		
		Sequence sequence = DOTween.Sequence();
		// The top HUD moves down by its own height over 0.5 s, and map tiles are enabled only once
		// that move ends.
		sequence.Append(hubHUDRef.topHUD.transform.DOLocalMoveY(-hubHUDRef.topHUD.height, 0.5f).SetRelative()).AppendCallback(
			()=>
			{
				Singleton<cHubMapPanel>.Instance.EnableTiles();
			});
		sequence.Play();
	}
	
	public void Close()
	{
		// Must follow Open; every cached reference is dropped with the instance.
		Destroy(hubHUDRef.gameObject);
		hubHUDRef = null;
		animateableLowerHUDBackground = null;
		questStripToBeReplaced = null;
		GenericHelper.FreeMemory();
	}

	public void UpdateHUDResources()
	{
		// Update the Player Gold
		hubHUDRef.playerGold.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
		hubHUDRef.playerGems.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
		
		hubHUDRef.playerLevel.text = Singleton<cData>.Instance.PlayerData.Level.ToString();
		// Getting Level intervals
		float levelDifference = Singleton<cData>.Instance.GameData.ExpToNextLevel - Singleton<cData>.Instance.GameData.ExpCurrentLevel;
		
		// Getting present progress
		float currentLevelProgress = Singleton<cData>.Instance.PlayerData.Experience - Singleton<cData>.Instance.GameData.ExpCurrentLevel;
		
		// Fill is the progress within the current level: ExpCurrentLevel 100, ExpToNextLevel 300
		// and Experience 150 give 50 / 200 = 0.25.
		hubHUDRef.levelProgressBar.fillAmount = currentLevelProgress/levelDifference;
		hubHUDRef.playerEnergy.text = Singleton<cData>.Instance.PlayerData.Energy.ToString()
		+ "/" + Singleton<cData>.Instance.PlayerData.EnergyCap.ToString();
		// Energy fill is Energy over EnergyCap, e.g. 30 / 60 = 0.5.
		hubHUDRef.energyProgressBar.fillAmount = 
			(float)Singleton<cData>.Instance.PlayerData.Energy/(float)Singleton<cData>.Instance.PlayerData.EnergyCap;
	}
	
	public void UpdateAndSlideUpTheLowerHUD(mQuest currentQuest)
	{
		isLowerHUDAlreadySlidedDown = false;
		UpdateQuestCellWithQuest(currentQuest);		
		Singleton<cHubHUD>.Instance.IsLowerHUDAnimationInProgress = true;
		
		Sequence sequence = DOTween.Sequence();
		// The current background moves up by its own height over 0.3 s; the sequence id lets
		// cHubHUD.ShowLowerHud kill it.
		sequence.Append(animateableLowerHUDBackground.transform.DOLocalMoveY((float)animateableLowerHUDBackground.height, 0.3f).SetRelative());
		
		// Locked quest: slide the strip down again after a short delay.
		if(currentQuest.UnlockLevel > Singleton<cData>.Instance.PlayerData.Level)
		{
			// The state is reported finished before the 2 s wait, so the strip counts as idle
			// while the locked notice shows.
			sequence.AppendCallback(LowerHUDAnimationEnded);
			sequence.AppendInterval(2f);
			sequence.AppendCallback(SlideDownLowerHud);
		}
		sequence.AppendCallback(LowerHUDAnimationEnded);
		sequence.id = "LOWER_HUD_ANIMATION";
		sequence.Play();
	}
	
	public void LowerHUDAnimationEnded()
	{
		Singleton<cHubHUD>.Instance.IsLowerHUDAnimationInProgress = false;
		
		if(Singleton<cTutorial>.Instance.IsTutorialMode() == true)
		{
			// In tutorial mode the tutorial is told the strip is in place and is given the HUD
			// references.
			Singleton<cTutorial>.Instance.QuestLoaded(hubHUDRef);
		}
	}
	
	public void SlideDownLowerHud()
	{
		// Runs only when a strip is up and not already sliding down. This sequence has no id, so
		// KillAnimation("LOWER_HUD_ANIMATION") leaves it running.
		if(animateableLowerHUDBackground != null && isLowerHUDAlreadySlidedDown == false)
		{
			Singleton<cHubHUD>.Instance.IsLowerHUDAnimationInProgress = true;
			isLowerHUDAlreadySlidedDown = true;
			Sequence sequence = DOTween.Sequence();
			sequence.Append(animateableLowerHUDBackground.transform.DOLocalMoveY(
				-(float)animateableLowerHUDBackground.height, 0.3f).SetRelative());
			// Clearing the reference here makes later calls no-ops until the next slide-up sets it
			// again.
			sequence.AppendCallback(ClearAnimateableLowerHUDBackground);
			sequence.AppendCallback(LowerHUDAnimationEnded);
			sequence.Play();
		}
	}
	
	private void ClearAnimateableLowerHUDBackground()
	{
		animateableLowerHUDBackground = null;
		
		// Disable the Indicators
		NGUITools.SetActive(hubHUDRef.questNotCompletedOnceIndicator.gameObject, false);
		NGUITools.SetActive(hubHUDRef.questCompletedOnceIndicator.gameObject, false);
	}

	private void UpdateQuestCellWithQuest(mQuest currentQuest)
	{
		// A quest unlocking at or below the player's level gets the normal background; UnlockLevel
		// 5 at Level 4 shows the locked one with the localized prefix followed by ": 5".
		if(currentQuest.UnlockLevel <= Singleton<cData>.Instance.PlayerData.Level)
		{
			// Enable and Disable - N
			NGUITools.SetActive(hubHUDRef.lowerHUDBackground.gameObject, true);
			NGUITools.SetActive(hubHUDRef.lowerHUDLockedBackground.gameObject, false);
			// Update The reference (animation purpose)
			animateableLowerHUDBackground = hubHUDRef.lowerHUDBackground;
			PopulateNormalQuestStrip(currentQuest);
		}
		else
		{
			// Enable and Disable - locked
			NGUITools.SetActive(hubHUDRef.lowerHUDBackground.gameObject, false);
			NGUITools.SetActive(hubHUDRef.lowerHUDLockedBackground.gameObject, true);
			// Update The reference (animation purpose)
			animateableLowerHUDBackground = hubHUDRef.lowerHUDLockedBackground;
			hubHUDRef.requiredLevelLabel.text = 
				Singleton<cLocale>.Instance.GetString("KEY_REQUIRES_LEVEL") + ": " + currentQuest.UnlockLevel.ToString();
		}
	}
	
	// UI_CHANGE
	public void FlipQuestStrip(int difference, int rewardedGold, int rewardedExp, mQuest currentQuest)
	{
		isLowerHUDAlreadySlidedDown = false;
		UpdateHUDResources();
		
		// The result strip starts at zero height so the sequence can grow it.
		hubHUDRef.postQuestStrip.transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
		NGUITools.SetActive(hubHUDRef.postQuestStrip.gameObject, true);
		
		// A difference of 0 means the required attempts are reached, so the completed strip is
		// shown; otherwise the attempted strip is shown.
		if(difference == 0)
		{
			NGUITools.SetActive(hubHUDRef.questCompletedStrip.gameObject, true);
			NGUITools.SetActive(hubHUDRef.questAttemptedStrip.gameObject, false);
			questStripToBeReplaced = hubHUDRef.questCompletedStrip;
			
			// Locale - localize the texture
			Singleton<cLocale>.Instance.SetLocalTexture("KEY_IMG_QUEST_COMPLETED", hubHUDRef.questCompletedText);
		}
		else
		{
			NGUITools.SetActive(hubHUDRef.questCompletedStrip.gameObject, false);
			NGUITools.SetActive(hubHUDRef.questAttemptedStrip.gameObject, true);
			questStripToBeReplaced = hubHUDRef.questAttemptedStrip;
			
			// Locale - localize the texture
			Singleton<cLocale>.Instance.SetLocalTexture("KEY_IMG_SUCCESS", hubHUDRef.questAttemptedText);
		}
		
		Sequence sequence = DOTween.Sequence();
		// The normal strip shrinks to zero height over 0.2 s, the reward labels are filled and the
		// normal strip is hidden, then the result strip grows over 0.2 s.
		sequence.Append(hubHUDRef.normalQuestStrip.transform.DOScale(new Vector3(1f, 0f, 1f), 0.2f).SetEase(Ease.InQuint))
			.AppendCallback(()=>
			                {
			
								UpdateStripData(rewardedGold, rewardedExp);
			                });
		sequence.Append(hubHUDRef.postQuestStrip.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f).SetEase(Ease.OutQuint));
		sequence.Play();
		
		// Reverting back to normal or original strip.
		if(difference != 0)
		{
			// Only the attempted strip flips back by itself, 1.6 s after the flip starts; the
			// completed strip waits for cHubHUD.FlipBackToOriginalStrip.
			Sequence sequence2 = DOTween.Sequence();
			sequence2.AppendInterval(1.6f)
			.AppendCallback(
				()=>
				{
					FlipBackToNormalQuestStrip(currentQuest);	
				});
			sequence2.Play();
		}
	}
	
	public void FlipBackToNormalQuestStrip(mQuest currentQuest)
	{
		// Reverse flip: the normal strip is re-enabled at zero height, the result strip shrinks,
		// then the normal strip is refilled and grows back.
		hubHUDRef.normalQuestStrip.transform.localScale = new Vector3(1f, 0f, 1f);
		NGUITools.SetActive(hubHUDRef.normalQuestStrip.gameObject, true);
		
		Sequence sequence = DOTween.Sequence();
		sequence.Append(hubHUDRef.postQuestStrip.transform.DOScale(new Vector3(1f, 0f, 1f), 0.2f).SetEase(Ease.InQuint))
			.AppendCallback(()=>
			{
			PopulateNormalQuestStrip(currentQuest);
			});
		sequence.Append(hubHUDRef.normalQuestStrip.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f).SetEase(Ease.OutQuint));
		sequence.Play();
		// Clearing the chest drop flag re-enables cHubHUD.Back, Close and DoQuest, which ignore
		// taps while it is set.
		if(Singleton<cHubMapPanel>.Instance.IsChestDropAnimationInProgress == true)
		{
			Singleton<cHubMapPanel>.Instance.IsChestDropAnimationInProgress = false;
		}
	}
	
	private void UpdateStripData(int rewardedGold, int rewardedExp)
	{
		// Each localized string takes its number through a placeholder key, FMT_EXP or FMT_GOLD.
		Dictionary<string, string> formatDictionaryEXP = new Dictionary<string, string>();
		formatDictionaryEXP.Add("FMT_EXP", rewardedExp.ToString());
		hubHUDRef.rewardedExp.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_EXP_GAINED", formatDictionaryEXP);

		Dictionary<string, string> formatDictionaryGold = new Dictionary<string, string>();
		formatDictionaryGold.Add("FMT_GOLD", rewardedGold.ToString());
		hubHUDRef.rewardedGold.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_GOLD_EARNED", formatDictionaryGold);
	
		NGUITools.SetActive(hubHUDRef.normalQuestStrip.gameObject, false);
	}
	
	private void UpdateNormalStrip(mQuest currentQuest)
	{
		PopulateNormalQuestStrip(currentQuest);
		NGUITools.SetActive(hubHUDRef.postQuestStrip.gameObject, false);
		NGUITools.SetActive(questStripToBeReplaced.gameObject, false);
	}
	
	private void PopulateNormalQuestStrip(mQuest currentQuest)
	{
		hubHUDRef.questName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(currentQuest.MultiLingualItemName, currentQuest.ItemName);
		Singleton<cLocale>.Instance.SetLabelString("KEY_REWARDS", hubHUDRef.rewardLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_REQUIRED", hubHUDRef.requiredLabel);
		
		float completedAttempts = currentQuest.UserAttempts;
		float requiredAttempts = currentQuest.AttemptCount1;
		
		// CompletionCount below 1 shows the never-completed indicator; otherwise the
		// completed-once indicator is shown.
		if(currentQuest.CompletionCount < 1.0f)
		{
			NGUITools.SetActive(hubHUDRef.questNotCompletedOnceIndicator.gameObject, true);
			NGUITools.SetActive(hubHUDRef.questCompletedOnceIndicator.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(hubHUDRef.questNotCompletedOnceIndicator.gameObject, false);
			NGUITools.SetActive(hubHUDRef.questCompletedOnceIndicator.gameObject, true);
		}
		
		// Updating the progress bars
		hubHUDRef.questProgressBar.fillAmount = completedAttempts/requiredAttempts;		
		int progressPercentage = 0;
		// The label shows attempts over required, e.g. 3 of 5 gives 60%. With no attempts on an
		// already completed quest, the label shows 100% while the bar stays empty.
		if(completedAttempts == 0 && currentQuest.CompletionCount >= 1.0f)
		{
			progressPercentage = 100;
		}
		else
		{
			progressPercentage = (int)((completedAttempts/requiredAttempts) * 100);	
		}
		
		hubHUDRef.questProgressLabel.text = progressPercentage.ToString() + "%";
		
		int expReward = currentQuest.Experience;
		float expBoost = Singleton<cData>.Instance.GameData.JobsEconExp;
		// Shown experience adds the JobsEconExp percentage boost, floored: 40 with a boost of 25
		// gives 40 + 10 = 50.
		int totalExp = expReward + (int)Mathf.Floor(expReward * (expBoost/100));
		hubHUDRef.rewardExpValueLabel.text = totalExp.ToString();
		hubHUDRef.rewardExpLabel.text = Singleton<cLocale>.Instance.GetString("KEY_EXP"); 

		hubHUDRef.rewardGoldValueLabel.text = currentQuest.Gold.ToString();
		hubHUDRef.rewardGoldLabel.text = Singleton<cLocale>.Instance.GetString("KEY_GOLD");
		
		hubHUDRef.requiredAttackScoreLabel.text = "x " + currentQuest.RequiredAttack.ToString();
		hubHUDRef.requiredDefenseScoreLabel.text = "x " + currentQuest.RequiredDefense.ToString();
		hubHUDRef.requiredArmyCountLabel.text = "x " + currentQuest.RequiredArmySize.ToString();
		hubHUDRef.requiredEnergyLabel.text = "x " + currentQuest.RequiredEnergy.ToString();
		
		hubHUDRef.questButtonLabel.text = Singleton<cLocale>.Instance.GetString("KEY_DO_QUEST");
	}

	public void KillAnimation(string tweenID)
	{
		// Kills every tween with this id without completing it.
		DOTween.Kill(tweenID);
	}
	
	public void BlockMap(bool shouldBlock)
	{
		NGUITools.SetActive(hubHUDRef.mapBlocker.gameObject, shouldBlock);
	}
}
