/*
 * Controls the army market dialog and its four tabs. OpenArmyMarket resolves armyMarketRef from
 * the market's army menu, which every method here and in the tab views reads, then registers
 * BackToMain as the view stack's back action before the view opens. Each Open*Market call closes
 * the current tab's controller, records the new tab, restyles the tab buttons and opens the new
 * controller. currentTab is shared state that cArmyMarketView also resets to None, and that reset
 * lets the next Open*Market call go through. RefreshLabels updates the header, then forwards to
 * the current tab's view only.
 */
using UnityEngine;
using System;

#region cArmyMarket

public class cArmyMarket : Singleton<cArmyMarket> {
	
	/// <summary>
	/// None means no tab is open. Each Open*Market call returns early if its tab is already
	/// current.
	/// </summary>
	public CurrentTab currentTab;
	
	/// <summary>
	/// Sprite names swapped into each tab button's normalSprite to show which tab is selected.
	/// </summary>
	private string selectedTabName = "selectedTab";
	private string normalTabName = "normalTab";
	private bool isCalledFromJobs;
	
	protected cArmyMarket () {}
	
    public rArmyMarket armyMarketRef;
	/// <summary>
	/// armyMarketRef must be set before OpenArmyDlg, because the view reads its labels and tabs
	/// straight away.
	/// </summary>
	public void OpenArmyMarket()
	{
        armyMarketRef = Singleton<cMarket>.Instance.marketRef.armyMenu.GetComponent<rArmyMarket>();
        Singleton<cViewStack>.Instance.PushView(Singleton<cMarket>.Instance.marketRef.armyMenu, new Action(BackToMain));            
        Singleton<cArmyMarketView>.Instance.OpenArmyDlg();
	}
	
    public void CloseArmyDlg()
	{
		Singleton<cArmyMarketView>.Instance.CloseArmyDlg();
		GenericHelper.FreeMemory ();
	}
    
    /// <summary>
    /// Dispatches on currentTab but does not change it; with None nothing is closed.
    /// </summary>
    public void CloseTab()
    {
    	if (currentTab == CurrentTab.soldiers)
        {
            Singleton<cSoldiers>.Instance.Close();

    	} else if (currentTab == CurrentTab.weapons)
        {
    		Singleton<cWeapons>.Instance.Close ();
    	} else if (currentTab == CurrentTab.armours)
        {
    		Singleton<cArmours>.Instance.Close ();
    	} else if (currentTab == CurrentTab.vehicles)
        {
    		Singleton<cVehicles>.Instance.Close ();
    	}
    }
    
	public void OpenSoldiersMarket()
	{
		if (currentTab == CurrentTab.soldiers) 
		{
			return;
		}

		// The old tab is closed before currentTab changes, because CloseTab picks the controller
		// from currentTab.
		CloseTab ();
		currentTab = CurrentTab.soldiers;
		SelectTab ();
		Singleton<cSoldiers>.Instance.Open ();
	}

	public void OpenWeaponsMarket()
	{
		if (currentTab == CurrentTab.weapons) 
		{
			return;
		}

		CloseTab ();
		currentTab = CurrentTab.weapons;
		SelectTab ();
		Singleton<cWeapons>.Instance.Open ();
	}
	
	public void OpenArmoursMarket()
	{
		if (currentTab == CurrentTab.armours) 
		{
			return;
		}

		CloseTab ();
		currentTab = CurrentTab.armours;
		SelectTab ();
		Singleton<cArmours>.Instance.Open ();
	}

	public void OpenVehiclesMarket()
	{
		if (currentTab == CurrentTab.vehicles) 
		{
			return;
		}

		CloseTab ();
		currentTab = CurrentTab.vehicles;
		SelectTab ();
		Singleton<cVehicles>.Instance.Open ();
	}
	
	public void RefreshLabels()
	{
		Singleton<cArmyMarketView>.Instance.RefreshLabels ();
		 
		// Only the open tab's view refreshes; with None only the header is updated.
		if (currentTab == CurrentTab.armours) 
		{
			Singleton<cArmoursView>.Instance.RefreshLabels (); 
		}else if (currentTab == CurrentTab.soldiers) 
		{
			Singleton<cSoldiersView>.Instance.RefreshLabels (); 
		}else if (currentTab == CurrentTab.weapons)
		{
			Singleton<cWeaponsView>.Instance.RefreshLabels (); 
		}else if (currentTab == CurrentTab.vehicles) 
		{
			Singleton<cVehiclesView>.Instance.RefreshLabels (); 
		}
		
	}

    /// <summary>
    /// Back action registered in OpenArmyMarket: it turns the hub map's 2D camera event type back
    /// on, then returns to the main market.
    /// </summary>
    public void BackToMain()
    {
    	Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType (true);
		Singleton<cArmyMarketView>.Instance.BackToMain();
		GenericHelper.FreeMemory ();
	}

	public void DisableArmyMarket()
	{
		Singleton<cArmyMarketView>.Instance.DisableArmyMarket();
	}
	
	/// <summary>
	/// Gives the current tab the selected sprite and text colour and all three others the normal
	/// look; with None every tab keeps its current style.
	/// </summary>
	public void SelectTab(){

		if (currentTab == CurrentTab.soldiers) 
		{
			armyMarketRef.soldiersTab.normalSprite = selectedTabName;
			armyMarketRef.weaponsTab.normalSprite = normalTabName;
			armyMarketRef.armoursTab.normalSprite = normalTabName;
			armyMarketRef.vehiclesTab.normalSprite = normalTabName;
			
			GenericHelper.SetSelectedTabTextColor(armyMarketRef.soldiersTabLabel);
			GenericHelper.SetUnselectedTabTextColor(armyMarketRef.weaponsTabLabel);
			GenericHelper.SetUnselectedTabTextColor(armyMarketRef.armoursTabLabel);
			GenericHelper.SetUnselectedTabTextColor(armyMarketRef.vehiclesTabLabel);
		}else if (currentTab == CurrentTab.weapons) 
		{
			armyMarketRef.weaponsTab.normalSprite = selectedTabName;
			armyMarketRef.soldiersTab.normalSprite = normalTabName;
			armyMarketRef.armoursTab.normalSprite = normalTabName;
			armyMarketRef.vehiclesTab.normalSprite = normalTabName;
			
			GenericHelper.SetSelectedTabTextColor(armyMarketRef.weaponsTabLabel);
			GenericHelper.SetUnselectedTabTextColor(armyMarketRef.soldiersTabLabel);
			GenericHelper.SetUnselectedTabTextColor(armyMarketRef.armoursTabLabel);
			GenericHelper.SetUnselectedTabTextColor(armyMarketRef.vehiclesTabLabel);
		}else if (currentTab == CurrentTab.armours) 
		{
			armyMarketRef.armoursTab.normalSprite = selectedTabName;
			armyMarketRef.weaponsTab.normalSprite = normalTabName;
			armyMarketRef.soldiersTab.normalSprite = normalTabName;
			armyMarketRef.vehiclesTab.normalSprite = normalTabName;
			
			GenericHelper.SetSelectedTabTextColor(armyMarketRef.armoursTabLabel);
			GenericHelper.SetUnselectedTabTextColor(armyMarketRef.weaponsTabLabel);
			GenericHelper.SetUnselectedTabTextColor(armyMarketRef.soldiersTabLabel);
			GenericHelper.SetUnselectedTabTextColor(armyMarketRef.vehiclesTabLabel);
		}else if (currentTab == CurrentTab.vehicles) 
		{
			armyMarketRef.vehiclesTab.normalSprite = selectedTabName;			
			armyMarketRef.weaponsTab.normalSprite = normalTabName;
			armyMarketRef.armoursTab.normalSprite = normalTabName;
			armyMarketRef.soldiersTab.normalSprite = normalTabName;	
			
			GenericHelper.SetSelectedTabTextColor(armyMarketRef.vehiclesTabLabel);
			GenericHelper.SetUnselectedTabTextColor(armyMarketRef.weaponsTabLabel);
			GenericHelper.SetUnselectedTabTextColor(armyMarketRef.armoursTabLabel);
			GenericHelper.SetUnselectedTabTextColor(armyMarketRef.soldiersTabLabel);
		}

	}
    
	public void RedirectToInventory()
	{
        Singleton<cInventory>.Instance.Open();      
	}	
	
	/// <summary>
	/// None is the value stored between openings, so the first Open*Market call after a reset
	/// always goes through.
	/// </summary>
	public enum CurrentTab {
		None,
		soldiers,
		weapons,
		armours,
		vehicles
	}
}
#endregion
