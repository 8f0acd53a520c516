using UnityEngine;

/// <summary>
/// The quest map's progress bar: the same fill and reward bounce as eProgressBar, on a bar the
/// map shows again for each quest attempt, so it hides itself instead of being destroyed.
/// </summary>
public class eQuestProgressBar : eProgressBar
{
	void OnEnable()
	{
		elapsedTime = 0;
		animationStarted = false;
		readyForDestroy = false;
		CancelAnimation();
		barWidget.gameObject.SetActive(true);
		barBgWidget.gameObject.SetActive(true);
		caption.gameObject.SetActive(true);
	}

	/// <summary>
	/// The attempt's rewards, bounced as coins and experience once the bar is full.
	/// </summary>
	public void SetRewardsValue(string gold, string exp)
	{
		SetupAnimation(2, Vector3.zero, 0, ICON_COINS, gold, ICON_EXPERIENCE, exp);
		Singleton<cHubHUD>.Instance.IsQuestAttemptIsoAnimationInProgress = true;
	}

	/// <summary>
	/// Ends the animation early, as a tap during it does; the tap then attempts the quest again.
	/// </summary>
	public void DestroyAnimation(bool shouldPerformQuest)
	{
		DestroyMe();
		if (shouldPerformQuest)
		{
			Singleton<cHubHUD>.Instance.CheckConditionsAndPerformQuest();
		}
	}

	protected override void DestroyMe()
	{
		NGUITools.SetActive(gameObject, false);
		Singleton<cHubMapPanel>.Instance.IsProgressBarAnimationInProgress = false;
		Singleton<cHubHUD>.Instance.IsQuestAttemptIsoAnimationInProgress = false;
		Singleton<cHubMapPanel>.Instance.CheckAndDropChestIfNeeded();
	}
}
