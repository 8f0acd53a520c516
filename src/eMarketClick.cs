/*
 * Forwards the main market menu's events to cMarket, opening one market type per method or closing
 * the main dialog. The altar option opens the altar panel instead.
 */
using UnityEngine;
using DebugUtility;

public class eMarketClick : MonoBehaviour 
{
	public void AltarOfHerosClicked () 
	{
		// The market's blocker is turned off before the altar panel opens, because the altar is
		// not opened through cMarket.Open.
		NGUITools.SetActive (Singleton<cMarket>.Instance.marketRef.blocker, false);
		Singleton<cAltarMainPanel>.Instance.OpenAltarOfHeroes (true);
	}

	public void ArmyClicked () {
		Singleton<cMarket>.Instance.Open (cMarket.MarketType.armyMarket);
	}

	public void BaseClicked () 
	{
	    Singleton<cMarket>.Instance.Open (cMarket.MarketType.baseMarket);
	}

	public void DiamondsClicked () 
	{
		Singleton<cMarket>.Instance.Open (cMarket.MarketType.premiumMarket);		
	}

	public void BoostsClicked () 
	{
		Singleton<cMarket>.Instance.Open (cMarket.MarketType.expansionMarket);		
	}

	public void VipClicked () 
	{
		Singleton<cMarket>.Instance.Open (cMarket.MarketType.vipMarket);
	}

	public void Close () 
	{
		Singleton<cMarket>.Instance.CloseMarketMainDialog ();
	}
}
