/*
 * Forwards hub HUD button taps to cHubHUD's DoQuest, Back and Close.
 */
using UnityEngine;

public class eHubHUD : MonoBehaviour
{
	public void DoQuestButtonTapped()
	{
		Singleton<cHubHUD>.Instance.DoQuest();
	}
	
	public void BackButtonTapped()
	{
		Singleton<cHubHUD>.Instance.Back();
	}
	
	public void CloseButtonTapped()
	{
		Singleton<cHubHUD>.Instance.Close();
	}
}
