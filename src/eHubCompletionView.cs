/*
 * Forwards the completion dialog's button taps to cHubCompletionView; both the close and
 * hero-reward taps close it.
 */
using UnityEngine;

public class eHubCompletionView : MonoBehaviour
{
	public void Close()
	{
		Singleton<cHubCompletionView>.Instance.Close();
	}
	
	public void ChestTapped()
	{
		Singleton<cHubCompletionView>.Instance.OpenChest();
	}
	
	public void RewardGemTapped()
	{
		Singleton<cHubCompletionView>.Instance.ShowRewardedHero();
	}

	public void RewardHeroTapped()
	{
		Singleton<cHubCompletionView>.Instance.Close();
	}
}
