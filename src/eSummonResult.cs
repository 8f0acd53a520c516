/*
 * Passes the summon result screen's button taps on to its controller; tapping a hero does nothing.
 */
using UnityEngine;

public class eSummonResult : MonoBehaviour
{

	public void ViewYourHeroesButtonTapped()
	{
		Singleton<cSummonResult>.Instance.ViewYourHeroes();
	}
	
	public void SummonAgainButtonTapped()
	{
		Singleton<cSummonResult>.Instance.SummonAgain();
	}
	
	public void CloseButtonTapped()
	{
		Singleton<cSummonResult>.Instance.CloseSummonResultScreen();
	}
	public void HeroTapped()
	{
	}
}
