/*
 * Holds the hub HUD prefab's references, assigned in the inspector; cHubHUDView reads and sets
 * them between Open and Close.
 */
using UnityEngine;

public class rHubHUD : MonoBehaviour
{
	public UILabel playerGold;
	public UILabel playerGems;
	public UILabel playerLevel;
	public UILabel playerEnergy;
	
	public UISprite topHUD;
	
	public UISprite closeButton;
	public UISprite backButton;
	
	public UISprite levelProgressBar;
	public UISprite energyProgressBar;
	
	public UISprite questProgressBar;
	
	/// <summary>
	/// cHubHUDView shows one of these per quest, chosen by unlock level, and slides the shown one.
	/// </summary>
	public UISprite lowerHUDBackground;
	public UISprite lowerHUDLockedBackground;

	public UISprite mapBlocker;
	
	/// <summary>
	/// normalQuestStrip and postQuestStrip flip by scaling Y between 0 and 1, with the attempted or
	/// completed strip shown as the result.
	/// </summary>
	public UITexture normalQuestStrip;
	public UITexture questAttemptedStrip;
	public UITexture questCompletedStrip;
	
	/// <summary>
	/// Given localized images through cLocale.SetLocalTexture.
	/// </summary>
	public UITexture questAttemptedText;
	public UITexture questCompletedText;
	
	public UISprite postQuestStrip;
	
	/// <summary>
	/// One of these shows while a strip is populated, chosen by CompletionCount; both are hidden
	/// after slide-down.
	/// </summary>
	public UISprite questCompletedOnceIndicator;
	public UISprite questNotCompletedOnceIndicator;
	
	// UI_CHANGE
	public UILabel questName;
	public UILabel questProgressLabel;
	public UILabel rewardLabel;
	public UILabel requiredLabel;
	public UILabel rewardGoldLabel;
	public UILabel rewardGoldValueLabel;
	public UILabel rewardExpLabel;
	public UILabel rewardExpValueLabel;
	public UILabel requiredAttackScoreLabel;
	public UILabel requiredDefenseScoreLabel;
	public UILabel requiredEnergyLabel;
	public UILabel requiredArmyCountLabel;
	public UILabel requiredLevelLabel;
	public UILabel questButtonLabel;
	
	/// <summary>
	/// Filled with localized reward text by UpdateStripData during the flip.
	/// </summary>
	public UILabel rewardedGold;
	public UILabel rewardedExp;

	public GameObject doJobArrow;
}
