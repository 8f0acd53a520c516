/*
 * Routes between the market's main dialog and its sub-markets, and tracks which one is showing.
 * Open instantiates the market UI, records the target in currentMarket and hands off to that
 * market's controller. RefreshLabels and CloseCurrentMarketTab dispatch on currentMarket the same
 * way. isOpeningFromOutside records a sub-market opened while no market was showing, so that
 * returning from it closes the market instead of showing the main dialog. CloseMarketMainDialog
 * resets this state and destroys the marketRef root object.
 */
using System;
using UnityEngine;

public class cMarket : Singleton<cMarket>
{
	
	public MarketType currentMarket;
	/// <summary>
	/// True when a sub-market was opened while currentMarket was none; EnableMarketMainDialog
	/// checks it.
	/// </summary>
	public bool isOpeningFromOutside 	= false;
	
	public bool isOpen					= false;
	
	public rMainMarket marketRef;
	
	protected cMarket()
	{
	}
		
	#region public methods
	
	public void DisableMarketMainDialog()
	{
		Singleton<cMarketView>.Instance.DisableMarketMainDialog();
	}
	
	public void Open(MarketType type)
	{
		Singleton<cMarketView>.Instance.InstantiateMarket();
		
		isOpen	= true;
		// Opening expansionMarket while currentMarket is none sets this true. Opening it from the
		// main dialog, or opening mainDialog itself, sets it false.
		if(currentMarket == MarketType.none && type != MarketType.mainDialog)
		{
			isOpeningFromOutside	= true;
		}
		else
		{
			isOpeningFromOutside	= false;
		}
		
		if(type == MarketType.mainDialog)
		{
			currentMarket	= MarketType.mainDialog;
			OpenMenuDialog();
		}
		else if(type == MarketType.armyMarket)
		{
			currentMarket	= MarketType.armyMarket;
			DisableMarketMainDialog();
			Singleton<cArmyMarket>.Instance.OpenArmyMarket();
		}
		else if(type == MarketType.baseMarket)
		{
			currentMarket	= MarketType.baseMarket;
			Singleton<cBase>.Instance.OpenBaseDlg();
			DisableMarketMainDialog();
		}
		else if(type == MarketType.expansionMarket)
		{
			currentMarket	= MarketType.expansionMarket;
			DisableMarketMainDialog();
			Singleton<cExpansions>.Instance.OpenExpansionDlg();
		}
		else if(type == MarketType.vipMarket)
		{
			currentMarket	= MarketType.vipMarket;
			DisableMarketMainDialog();
			Singleton<cVip>.Instance.OpenVipDialog();
		}
        else if (type == MarketType.premiumMarket)
        {
            currentMarket = MarketType.premiumMarket;
            // Unlike the other sub-market branches, this one leaves the main dialog as it is.
            Singleton<cPremiumMarketView>.Instance.Open(cPremiumMarketView.Tab.Gems);
        }
	}
	
	public void OpenMenuDialog()
	{
		Singleton<cIso>.Instance.isUIOpen 					= true;
		// The PurchaseFromVault flag is cleared each time the main menu opens.
		Singleton<cData>.Instance.GameData.PurchaseFromVault= 0;
		
		Singleton<cHUD>.Instance.DisableHud(false);
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.blocker, true);
		Singleton<cMarketView>.Instance.OpenMainDialog();		
	}
	
	public void CloseMarketMainDialog()
	{
		// The active sub-market's grid is cleared first, while currentMarket still names that
		// sub-market.
		CloseCurrentMarketTab();
		
		Singleton<cMarketView>.Instance.CloseMarketMainDialog();
		
		Singleton<cIso>.Instance.isUIOpen	= false;	
		
		isOpeningFromOutside				= false;
		isOpen								= false;
		currentMarket						= MarketType.none;
		
		GenericHelper.FreeMemory();
		// After this the marketRef object is gone, so Open must run InstantiateMarket again before
		// the market is used.
		UnityEngine.Object.Destroy(marketRef.gameObject);
	}
	
	public void EnableMarketMainDialog()
	{
		// A sub-market entered directly closes the whole market instead of revealing a main dialog
		// that was never shown.
		if(isOpeningFromOutside)
		{
			CloseMarketMainDialog();
			return;
		}
		currentMarket	= MarketType.mainDialog;
		Singleton<cMarketView>.Instance.EnableMarketMainDialog();
	}
	
	public void RefreshLabels()
	{
		if(currentMarket == MarketType.armyMarket)
		{
			Singleton<cArmyMarket>.Instance.RefreshLabels();
		}
		else if(currentMarket == MarketType.baseMarket)
		{
			Singleton<cBase>.Instance.RefreshLabels();
		}
		else if(currentMarket == MarketType.expansionMarket)
		{
			Singleton<cExpansions>.Instance.RefreshLabels();
		}
		else if(currentMarket == MarketType.vipMarket)
		{
			Singleton<cVip>.Instance.RefreshLabels();
		}
	}
	
	public void CloseCurrentMarketTab()
	{
		if(currentMarket == MarketType.armyMarket)
		{
			Singleton<cArmyMarket>.Instance.CloseTab();
		}
		else if(currentMarket == MarketType.baseMarket)
		{
			Singleton<cBase>.Instance.CloseTab();
		}
		else if(currentMarket == MarketType.expansionMarket)
		{
			Singleton<cExpansions>.Instance.CloseTab();
		}
		else if(currentMarket == MarketType.vipMarket)
		{
			Singleton<cVip>.Instance.CloseTab();
		}
	}
	#endregion
	
	public enum MarketType
	{
		none,
		mainDialog,
		baseMarket,
		expansionMarket,
		armyMarket,
		vipMarket,
        premiumMarket
	}
}
