/*
 * Forwards the expansion market dialog's events to cExpansions: closing, going back, or loading
 * the boosts, expansions or specials tab.
 */
using UnityEngine;

public class eExpansionClick : MonoBehaviour 
{

    public void CloseExpansionDlg () 
    {
        Singleton<cExpansions>.Instance.CloseExpansionDlg();
        // Memory is freed only on close, not on back or when a tab changes.
        GenericHelper.FreeMemory();
    }

	public void Back () 
	{
        Singleton<cExpansions>.Instance.Back();
	}

	public void BoostsTabClicked () 
	{
        Singleton<cExpansions>.Instance.LoadBoosts();
	}

	public void ExpansionTabClicked () 
	{
        Singleton<cExpansions>.Instance.LoadExpansions();
	}

	public void SpecialsTabClicked () 
	{
        Singleton<cExpansions>.Instance.LoadSpecials();
	}
}
