/*
 * Coordinates one battle. Open parses the server dictionary into battleData, which other views
 * read, then opens and loads the battle view and notifies the tutorial when it is running.
 * PerformBattle checks that the player can fight, stores the UI state type and asks the battle
 * server to fight the named player. The button handlers forward to the battle view, and Close
 * clears battleData before closing that view.
 */
using UnityEngine;
using BazaarBattle.UnityClient;
using System.Collections.Generic;
using System;

public class cBattle: Singleton<cBattle>
{
	public mBattle battleData ;
	public bool isBattleActive;
	public Type uiState;

	public void Open(Dictionary<string,object> dictionary)
	{
		battleData = Singleton<cBattleParser>.Instance.parseBattleDictionary(dictionary);

		Singleton<cBattleView>.Instance.Open();
		Singleton<cBattleView>.Instance.loadBattleView();

		if(Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			Singleton<cTutorial>.Instance.BattleStart();
		}
	}
	
	public void Close()
	{
		this.battleData = null;
		Singleton<cBattleView>.Instance.Close();
	}

	/// <summary>
	/// Returns early without storing anything when the checks fail, so uiState keeps its previous
	/// value.
	/// </summary>
	public void PerformBattle(string name,Type state)
	{
		if(!CanPerformBattle())
		return;

		uiState = state;

		Singleton<cBattleServer>.Instance.DoBattleWithPlayer(name);
	}

	public void CloseRespectiveViewBeforeBattle()
	{
		// Closes only one view: raids take priority, and the inbox is closed only when raids are
		// not open.
		if(Singleton<cRaids>.Instance.isOpen)
			Singleton<cRaids>.Instance.Close(false);

		else if(Singleton<cInbox>.Instance.IsOpen)
			Singleton<cInbox>.Instance.CloseView();
    }

	#region Helpers

	/// <summary>
	/// Checks run in the order stamina, army size, leader. The first failing check shows its own
	/// dialog (a refill for stamina, a localized sorry message otherwise), and true is returned
	/// only when all pass.
	/// </summary>
	private bool CanPerformBattle()
	{
		if( Singleton<cData>.Instance.PlayerData.Stamina <=0)
		{
			Singleton<cRefillDialogView>.Instance.Open();
			Singleton<cRefillDialogView>.Instance.ShowStaminaRefill(false);
		}
		else if(Singleton<cData>.Instance.PlayerData.ArmyCount < 1)
		{
			string sorry = Singleton<cLocale>.Instance.GetString("KEY_SORRY");
			string message = Singleton<cLocale>.Instance.GetString("KEY_NOT_ENOUGH_ARMY");
			Singleton<cCommonDialog>.Instance.ShowText(sorry,message,cCommonDialog.dialogButtonType.Ok,null);
		} 
		else if(Singleton<cData>.Instance.PlayerData.Leader == null)
		{
			string sorry = Singleton<cLocale>.Instance.GetString("KEY_SORRY");
			string message = Singleton<cLocale>.Instance.GetString("KEY_NOT_ENOUGH_CHAMP");
			Singleton<cCommonDialog>.Instance.ShowText(sorry,message,cCommonDialog.dialogButtonType.Ok,null);
		}
		else
		{
			return true;
		}

		return false;
	}
	#endregion


	#region Army Info Button Functions

	public void ArmyInfoBtnClicked()
	{
		Singleton<cBattleArmyInfoView>.Instance.ShowArmyInfoView();
		
		if(Singleton<cTutorial>.Instance.IsTutorialMode())
		Singleton<cTutorial>.Instance.DisableAttackArrow();
	}

	#endregion

	#region BattleView button functions

	public void AttackBtnClicked()
	{
		Singleton<cBattleView>.Instance.AttackBtnClicked();
	}

	public void FleeBtnClicked()
	{
		Singleton<cBattleView>.Instance.FleeBtnClicked();
	}

	public void CloseFleeBtnClicked()
	{
		Singleton<cBattleView>.Instance.CloseFleeBtnClicked();
	}

	public void ContinueFleeBtnClicked()
	{
		Singleton<cBattleView>.Instance.ContinueFleeBtnClicked();
	}

	public void DoneBtnClicked()
	{
		Singleton<cBattleView>.Instance.DoneBtnClicked();
	}

	#endregion
}
