/*
 * Required-item popup button handlers that forward taps to the cRequiredItemView singleton.
 */
using UnityEngine;

public class eRequiredItemView : MonoBehaviour 
{
	public void CloseButtonTapped()
	{
		Singleton<cRequiredItemView>.Instance.Close();
	}
	
	public void GoToMarketTapped()
	{
		Singleton<cRequiredItemView>.Instance.GoToMainMarket();
	}

}
