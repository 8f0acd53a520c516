/*
 * Button handler that passes its own GameObject to the premium market's Buy.
 */
using UnityEngine;

public class ePremiumItemBuy : MonoBehaviour 
{
	public void Buy()
	{
		Singleton<cPremiumMarketView>.Instance.Buy(gameObject);
	}	
	
}
