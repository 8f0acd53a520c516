/*
 * MonoBehaviour whose public methods each forward a spy-view button event unchanged to the
 * same-named handler on the cSpyHUD singleton.
 */
using UnityEngine;

public class eSpyHUD : MonoBehaviour
{	
	public void DominionClicked()
	{
		Singleton<cSpyHUD>.Instance.DominionClicked();
	}
	
	public void ProfileClicked()
	{
		Singleton<cSpyHUD>.Instance.ProfileClicked();
	}
	
	public void BackClicked()
	{
        Singleton<cSpyHUD>.Instance.BackClicked();
	}
	
	public void ChampionClicked()
	{
		Singleton<cSpyHUD>.Instance.ChampionClicked();
	}
	
	public void AttackClicked()
	{
		Singleton<cSpyHUD>.Instance.AttackClicked();
	}
}
