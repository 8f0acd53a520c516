/*
 * Drives the expansion market screen's tab state. It records which of three tabs is active and
 * restyles the tab buttons to match, while cExpansionsView builds and clears the item grid.
 * Opening the screen pushes the menu onto cViewStack with Back as its back handler and shows the
 * SNSLoader overlay. The view work is then deferred by one frame through a coroutine, which hides
 * the overlay when it finishes. OpenExpansionDlg must run first, because SelectTab and every view
 * call read the expansionMarketRef it sets.
 */
using System.Collections;
using UnityEngine;

public class cExpansions : Singleton<cExpansions>
{

	/// <summary>
	/// Tab whose items are in the grid, read by cExpansionsView.RefreshItemsCosts to decide which
	/// prefab type to recolour. It is set before the coroutine fills the grid, so for one frame it
	/// names a tab whose items are not built yet.
	/// </summary>
	public CurrentTab currentTab;
	/// <summary>
	/// Component on the market's expansionMenu object. It is looked up again on every
	/// OpenExpansionDlg call, and cExpansionsView reaches all its widgets through it.
	/// </summary>
	public rExpansionMarket expansionMarketRef;
	
	/// <summary>
	/// Sprite names written to a tab button's normalSprite to draw it as selected or unselected.
	/// </summary>
	string selectedTabName="selectedTab";
	string normalTabName="normalTab";
	
	protected cExpansions()
	{
	}
	
	#region public methods
	
	public void OpenExpansionDlg()
	{
		expansionMarketRef						= (rExpansionMarket)Singleton<cMarket>.Instance.marketRef.expansionMenu.GetComponent(typeof(rExpansionMarket));
		
		// Back is registered so that a back action from the view stack hides this menu and hands
		// control back to cMarket.
		Singleton<cViewStack>.Instance.PushView(Singleton<cMarket>.Instance.marketRef.expansionMenu, this.Back);
		
		// The dialog always opens on the boosts tab; cExpansionsView.OpenExpansionDlg builds the
		// boosts grid to match.
		currentTab								= CurrentTab.boosts;
		
		Singleton<SNSLoader>.Instance.Show();
		// The loader is shown now and the view is built a frame later, so the overlay can render
		// before the synchronous grid build.
		StartCoroutine(OpenSpecialsmarketCoroutine());
	}
	
	public void DisableExpansionView()
	{
		Singleton<cExpansionsView>.Instance.DisableExpansionView();
	}
	
	public void EnableExpansionView()
	{
		Singleton<cExpansionsView>.Instance.EnableExpansionView();
	}
	
	public void RefreshLabels()
	{
		Singleton<cExpansionsView>.Instance.RefreshLabels();
		if(Singleton<cSpecialsDetailView>.Instance.isOpen)
		{
			Singleton<cSpecialsDetailView>.Instance.RefreshLabels();
		}
	}
	public void CloseExpansionDlg()
	{
		Singleton<cExpansionsView>.Instance.CloseExpansionDlg();
	}
	
	public void CloseTab()
	{
		Singleton<cExpansionsView>.Instance.CloseTab();
	}
	
	public void LoadBoosts()
	{
		// Tapping the tab that is already active does nothing, so its grid is not rebuilt.
		if(currentTab==CurrentTab.boosts)
			return;
		
		// Old grid children are destroyed before the new tab's items are added; without this the
		// two tabs' items would share one grid.
		Singleton<cExpansionsView>.Instance.CloseTab();
		
		currentTab							= CurrentTab.boosts;
		SelectTab();
		Singleton<SNSLoader>.Instance.Show();
		StartCoroutine(OpenBoostsCoroutine());
	
	}
	
	public void LoadExpansions()
	{
		if(currentTab==CurrentTab.expansions)
			return;
		
		Singleton<cExpansionsView>.Instance.CloseTab();
		
		currentTab							= CurrentTab.expansions;
		SelectTab();
		Singleton<SNSLoader>.Instance.Show();
		StartCoroutine(OpenExpansionsCoroutine());
	}	
	
	public void LoadSpecials()
	{		
		if(currentTab==CurrentTab.specials)
			return;
		
		Singleton<cExpansionsView>.Instance.CloseTab();
		
		currentTab							= CurrentTab.specials;
		SelectTab();
		Singleton<SNSLoader>.Instance.Show();
		StartCoroutine(OpenSpecialsCoroutine());
	}
	
	public void ReloadBoosts()
	{
		Singleton<cExpansionsView>.Instance.ReloadBoosts();
	}	
	
	/// <summary>
	/// Marks exactly one tab as selected, both by sprite and by label colour. When currentTab is
	/// None no branch runs, and the tabs keep whatever look they had.
	/// </summary>
	public void SelectTab()
	{
		if(currentTab==CurrentTab.boosts)
		{
			expansionMarketRef.boostsTab.normalSprite   = selectedTabName;
			expansionMarketRef.specialsTab.normalSprite = normalTabName;
			expansionMarketRef.expansionTab.normalSprite= normalTabName;
			
			GenericHelper.SetSelectedTabTextColor(expansionMarketRef.boostsTabLabel);
			GenericHelper.SetUnselectedTabTextColor(expansionMarketRef.specialsTabLabel);
			GenericHelper.SetUnselectedTabTextColor(expansionMarketRef.expansionTabLabel);
		}
		else if(currentTab==CurrentTab.specials)
		{
			expansionMarketRef.specialsTab.normalSprite = selectedTabName;
			expansionMarketRef.boostsTab.normalSprite   = normalTabName;
			expansionMarketRef.expansionTab.normalSprite= normalTabName;
			
			GenericHelper.SetSelectedTabTextColor(expansionMarketRef.specialsTabLabel);
			GenericHelper.SetUnselectedTabTextColor(expansionMarketRef.boostsTabLabel);
			GenericHelper.SetUnselectedTabTextColor(expansionMarketRef.expansionTabLabel);
		}
		else if(currentTab==CurrentTab.expansions)
		{
			expansionMarketRef.expansionTab.normalSprite= selectedTabName;
			expansionMarketRef.specialsTab.normalSprite = normalTabName;
			expansionMarketRef.boostsTab.normalSprite   = normalTabName;
			
			GenericHelper.SetSelectedTabTextColor(expansionMarketRef.expansionTabLabel);
			GenericHelper.SetUnselectedTabTextColor(expansionMarketRef.specialsTabLabel);
			GenericHelper.SetUnselectedTabTextColor(expansionMarketRef.boostsTabLabel);
		}
	}
	#endregion
	
	#region private methods
	
	/// <summary>
	/// Each of these coroutines waits one frame, runs the matching view method, then hides the
	/// loader that its caller showed.
	/// </summary>
	IEnumerator OpenSpecialsmarketCoroutine()
	{
		yield return null;
		Singleton<cExpansionsView>.Instance.OpenExpansionDlg();
		Singleton<SNSLoader>.Instance.Hide();
	}
	
	IEnumerator OpenBoostsCoroutine()
	{
		yield return null;
		Singleton<cExpansionsView>.Instance.LoadBoosts();
		Singleton<SNSLoader>.Instance.Hide();
	}	
	
	IEnumerator OpenExpansionsCoroutine()
	{
		yield return null;
		Singleton<cExpansionsView>.Instance.LoadExpansions();
		Singleton<SNSLoader>.Instance.Hide();
	}
	
	IEnumerator OpenSpecialsCoroutine()
	{
		yield return null;
		Singleton<cExpansionsView>.Instance.LoadSpecials();
		Singleton<SNSLoader>.Instance.Hide();
	}
	
	/// <summary>
	/// Back handler given to cViewStack. It clears the grid, hides the expansion menu and asks
	/// cMarket to restore its main dialog. That call closes the market entirely when this screen
	/// was opened directly.
	/// </summary>
	public void Back()
	{
		CloseTab();
		NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.expansionMenu, false);
		Singleton<cMarket>.Instance.EnableMarketMainDialog();
	}
	
	#endregion
	
	public enum CurrentTab
	{
		None,
		boosts,
		expansions,
		specials,
	}
}
