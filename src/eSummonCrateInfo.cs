/*
 * Passes the crate info screen's close and buy taps on to its controller.
 */
using UnityEngine;

public class eSummonCrateInfo : MonoBehaviour
{
	public void CloseButtonTapped()
	{
		Singleton<cSummonCrateInfo>.Instance.Close();
	}
	
	public void BuyButtonTapped()
	{
		Singleton<cSummonCrateInfo>.Instance.BuyCrate();
	}	
}
