/*
 * Fills the soldier page of the army market from the player and game data in cData, writing into
 * widgets held by cArmyMarket's armyMarketRef. Open activates the page, writes the price, the
 * owned count and a count/capacity label, localizes the fixed texts, shows army tiers through
 * SetArmy and colors the price. RefreshLabels repeats only the count and price-color steps after a
 * change. PurchaseSoldiersAnimation replays a floating "+N" label. The class keeps no state of its
 * own.
 */
using UnityEngine;

public class cSoldiersView : Singleton<cSoldiersView>
{
	protected cSoldiersView ()
	{
	}
	
	#region Functions for soldier view

	/// <summary>
	/// Opens the soldiers view
	/// </summary>
	public void Open()
	{
		NGUITools.SetActive(Singleton<cArmyMarket>.Instance.armyMarketRef.SoldiersView, true);
		Singleton<cArmyMarket>.Instance.armyMarketRef.SoldiersPriceLbl.text = Singleton<cData>.Instance.GameData.SoldierPrice.ToString();
		Singleton<cArmyMarket>.Instance.armyMarketRef.ownedSoldiersCountLbl.text = Singleton<cData>.Instance.PlayerData.ArmyCount.ToString();
		// Reads as owned over capacity: ArmyCount 37 and ArmyCapacity 100 give "37/100".
		Singleton<cArmyMarket>.Instance.armyMarketRef.armySizeCountLbl.text = Singleton<cData>.Instance.PlayerData.ArmyCount + "/" +
			Singleton<cData>.Instance.GameData.ArmyCapacity;
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_SOLDIER", Singleton<cArmyMarket>.Instance.armyMarketRef.soldierLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SOLDIER_DESC", Singleton<cArmyMarket>.Instance.armyMarketRef.descriptionLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", Singleton<cArmyMarket>.Instance.armyMarketRef.ownedSoldiersTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ARMY_SIZE", Singleton<cArmyMarket>.Instance.armyMarketRef.armySizeTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SOLDIER_REQUIRES", Singleton<cArmyMarket>.Instance.armyMarketRef.soldierRequiresLbl);
		
		SetArmy();
		
		// The price gets the shortage color only when it exceeds both Gold and BankCoins; with
		// price 500, Gold 300 and BankCoins 600 it stays white.
		if(Singleton<cData>.Instance.GameData.SoldierPrice > Singleton<cData>.Instance.PlayerData.Gold
			&& Singleton<cData>.Instance.GameData.SoldierPrice > Singleton<cData>.Instance.PlayerData.BankCoins)
			GenericHelper.SetLessCurrencyTextColor(Singleton<cArmyMarket>.Instance.armyMarketRef.SoldiersPriceLbl);
		else
			Singleton<cArmyMarket>.Instance.armyMarketRef.SoldiersPriceLbl.color = Color.white;
	}
	
	/// <summary>
	/// Closes the soldiers view
	/// </summary>
	public void Close()
	{
		NGUITools.SetActive(Singleton<cArmyMarket>.Instance.armyMarketRef.SoldiersView, false);
	}
	
	/// <summary>
	/// Refreshes the labels in the soldiers view
	/// </summary>
	public void RefreshLabels()
	{
		Singleton<cArmyMarket>.Instance.armyMarketRef.ownedSoldiersCountLbl.text = Singleton<cData>.Instance.PlayerData.ArmyCount.ToString();
		Singleton<cArmyMarket>.Instance.armyMarketRef.armySizeCountLbl.text = Singleton<cData>.Instance.PlayerData.ArmyCount + "/" +
			Singleton<cData>.Instance.GameData.ArmyCapacity;
		
		if(Singleton<cData>.Instance.GameData.SoldierPrice > Singleton<cData>.Instance.PlayerData.Gold
			&& Singleton<cData>.Instance.GameData.SoldierPrice > Singleton<cData>.Instance.PlayerData.BankCoins)
			GenericHelper.SetLessCurrencyTextColor(Singleton<cArmyMarket>.Instance.armyMarketRef.SoldiersPriceLbl);
		else
			Singleton<cArmyMarket>.Instance.armyMarketRef.SoldiersPriceLbl.color = Color.white;		
	}
	
	/// <summary>
	/// Animation for soldier purchase
	/// </summary>
	public void PurchaseSoldiersAnimation(int count)
	{
		NGUITools.SetActive(Singleton<cArmyMarket>.Instance.armyMarketRef.floatingArmyCount.gameObject, true);
		Singleton<cArmyMarket>.Instance.armyMarketRef.floatingArmyCount.text = "+" + count;
		TweenAlpha alpha = Singleton<cArmyMarket>.Instance.armyMarketRef.floatingArmyCount.GetComponent<TweenAlpha>();
		TweenPosition pos = Singleton<cArmyMarket>.Instance.armyMarketRef.floatingArmyCount.GetComponent<TweenPosition>();
		// Resetting both tweens before Play restarts the fade and the move from their start, even
		// if a previous purchase's animation is still running.
		alpha.ResetToBeginning();
		alpha.Play();
		pos.ResetToBeginning();
		pos.Play();	
	}
	
	#endregion
	
	#region Other functions for soldiers
	
	/// <summary>
	/// Sets the number of soldiers according to player data
	/// </summary>
	void SetArmy()
	{
		// Maps ArmyCount to a tier from 0 to 5. For example, 75 falls in 50 to 99 and gives 2, so
		// armies[0] to armies[2] are shown and armies[3] to armies[5] are hidden.
		int count = Singleton<cData>.Instance.PlayerData.ArmyCount;
		int levelIndex = 0;
		
		if(count < 10)
			levelIndex = 0;
		else if(count < 50)
			levelIndex = 1;
		else if(count < 100)
			levelIndex = 2;
		else if(count < 150)
			levelIndex = 3;
		else if(count < 200)
			levelIndex = 4;
		else if(count >= 200)
			levelIndex = 5;
		
		// Needs armies to hold at least six entries; tiers are cumulative, so every index up to
		// levelIndex is active.
		for(int i=0; i<6; i++)
		{
			if(i > levelIndex)
				NGUITools.SetActive(Singleton<cArmyMarket>.Instance.armyMarketRef.armies[i], false);
			else
				NGUITools.SetActive(Singleton<cArmyMarket>.Instance.armyMarketRef.armies[i], true);
		}			
	}
	
	#endregion	
}
