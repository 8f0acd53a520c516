/*
 * Holds the summon panel's crate list and runs the purchase flow. OpenSummonPanel loads the
 * visible crates before it opens the view, because the view reads getCrateList while it builds its
 * cells. BuyCrate stores the chosen crate and, if the player has enough gems, asks for
 * confirmation. PurchaseConfirmed then sends the stored crate's id to the summon server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cSummonPanel : Singleton<cSummonPanel>
{
	// MEMBER VARIABLES	
	List<mCrate> displayableCratesList;
	mCrate crateToBeBought;
	
	protected cSummonPanel()
	{
	}
	
	// MEMBER FUNCTIONS
	public void OpenSummonPanel()
	{
		// Load crates to be displayed
		LoadCrates();
		
		// Open View
		Singleton<cSummonPanelView>.Instance.Open();
	}
	
	public void CloseSummonPanel()
	{
		// Close View
		Singleton<cSummonPanelView>.Instance.Close();
	}
	
	public void LoadCrates()
	{
		displayableCratesList = new List<mCrate>();
		
		foreach(KeyValuePair<string, mCrate> kvp in Singleton<cData>.Instance.GameData.SummonCrateItems)
		{
			mCrate crate = kvp.Value;
			
			if(crate.IsVisible)
			{
				displayableCratesList.Add(crate);
			}
		}
		
		// Sorts cheapest first: crates at 300, 100 and 200 gems end up as 100, 200, 300. List.Sort
		// is not stable, so crates with equal gem cost may come out in any order.
		displayableCratesList.Sort((a,b) => a.Gems.CompareTo(b.Gems));
	}
	
	public List<mCrate> getCrateList()
	{
		return displayableCratesList;
	}
	
	public void BuyCrate(mCrate crate)
	{
		// Kept in a field because the confirmation callbacks take no arguments.
		crateToBeBought = crate;
		
		// An equal balance is enough, so 100 gems buys a 100-gem crate. Otherwise the
		// need-diamonds dialog is shown and no confirmation is asked.
		if(Singleton<cData>.Instance.PlayerData.Gems >= crateToBeBought.Gems)
		{			
			Dictionary<string, string> formats = new  Dictionary<string, string>();
			formats.Add("FMT_NAME", Singleton<cLocale>.Instance.GetLocalizedDynamicString(crateToBeBought.MultiLingualItemName, crateToBeBought.CrateName));
			formats.Add("FMT_GEMS", crateToBeBought.Gems.ToString());	
			string purchaseString = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_PURCHASE_CONFIRM_TEXT", formats);
			
			Singleton<cYesNoDialog>.Instance.ShowText("KEY_CONFIRMATION",
			                                          purchaseString,
			                                          "KEY_YES",
			                                          "KEY_NO",
			                                          this.PurchaseConfirmed,
			                                          this.PurchaseCancelled
			                                          );
		}
		else
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg();
		}
	}
	
	public void PurchaseConfirmed()
	{
		Singleton<cSummonPanelServer>.Instance.SummonHero(crateToBeBought.CrateId);
	}
	
	public void PurchaseCancelled()
	{
	}
	
	public void OpenCrateDetails(mCrate crate)
	{
		Singleton<cSummonCrateInfo>.Instance.Open(crate);
	}
}
