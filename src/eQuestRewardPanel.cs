/*
 * Reward panel button handlers that forward taps to the cQuestRewardPanel singleton.
 */
using UnityEngine;

public class eQuestRewardPanel : MonoBehaviour 
{
	public void CloseButtonTapped()
	{
		Singleton<cQuestRewardPanel>.Instance.Close();
	}
	
	public void GoToAltarButtonTapped()
	{
		Singleton<cQuestRewardPanel>.Instance.GoToAltar();
	}

}
