/*
 * Runs the player stats menu. Open creates a fresh mPlayerStatsData that holds pending, unsaved
 * skill point allocations, prepares the HUD and view, and picks a tab. The Add methods move points
 * from the unspent pool into one stat, push updated labels to cPlayerStatsView and disable plus
 * buttons the pool can no longer pay for. Pending allocations go to cPlayerStatsServer through
 * Done or the save prompt in CloseClicked, and that class calls back into
 * ServerChangeSkillsResponse or ReallocationComplete. Close sets the session data to null, so the
 * methods that read it need Open to have run again first.
 */
using System.Collections.Generic;

public class cPlayerStats : Singleton<cPlayerStats>
{
	/// <summary>
	/// Pending allocations for the current menu session. Open creates it and Close sets it to null;
	/// almost every other method reads it.
	/// </summary>
	private mPlayerStatsData playerStatsData;
	
	private bool isOpen;
	protected cPlayerStats ()
	{
	}
	
	/// <summary>
	/// Replaces any existing session data, so pending changes from an earlier session are dropped.
	/// </summary>
	public void Open()
	{
		playerStatsData = new mPlayerStatsData();
		
		IsOpen = true;
		
		OpenCommonMenuItems();
		
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(false);
		
		// Unspent points open the skills tab so they can be spent right away. With none left, the
		// heroes tab opens instead.
		if(playerStatsData.TotalSkillPoints > 0)
		{
			OpenSkillsTab();
		}
		else
		{
			OpenHeroesTab();
		}
	}
	
	public void RefreshHud()
	{
		Singleton<cPlayerStatsView>.Instance.Init();
	}
	
	/// <summary>
	/// Unlike Open, this does not create session data. It reuses whatever playerStatsData currently
	/// holds.
	/// </summary>
	public void OpenWithSkillsTab()
	{
		OpenCommonMenuItems();
		OpenSkillsTab();
	}
	
	private void OpenCommonMenuItems()
	{
		Singleton<cHUD>.Instance.DisableHud(false);
		Singleton<cIso>.Instance.isUIOpen=true;
		Singleton<cPlayerStatsView>.Instance.loadPlayerStatsMenu();
		// The tag shows the saved PlayerData.SkillPoints, while the pending pool lives in
		// playerStatsData.TotalSkillPoints.
		Singleton<cPlayerStatsView>.Instance.updatePlayerSkillPointsTag(Singleton<cData>.Instance.PlayerData.SkillPoints);
		Singleton<cPlayerStatsView>.Instance.ToggleReallocateButton(AllowSkillReallocation());
		DisablePlusButtons();
	}
	
	
	public void OpenSkillsTab()
	{
		Singleton<cPlayerStatsView>.Instance.OpenPlayerSkillsTab(playerStatsData);
	}
	
	public void OpenHeroesTab()
	{
		Singleton<cPlayerStatsView>.Instance.OpenPlayerHeroesTab();
		
		if(!playerStatsData.LoadedChampions)
		{
			// Champions load once per session, because LoadedChampions lives in the session data
			// that Open recreates.
			Singleton<cPlayerStatsView>.Instance.LoadChampions();
			playerStatsData.LoadedChampions=true;
		}
		
		Singleton<cPlayerStatsView>.Instance.AnimateCharacter();
	}
	
	/// <summary>
	/// Example with TotalSkillPoints 3, AttackSkillUnit 1 and AttackUnitBonus 2: AttackSkillPoints
	/// rises by 1, TotalSkillPoints falls to 2 and AddedAttack rises by 2.
	/// </summary>
	public void AddAttack()
	{
		if(playerStatsData.TotalSkillPoints < 1)
		{
			return;
		}
		
		// This flag makes Done save, makes CloseClicked ask before exiting, and lets
		// CallServerToChangeSkills send the request.
		playerStatsData.SkillPointsChanged = true;
		
		playerStatsData.AttackSkillPoints += Singleton<cData>.Instance.GameData.AttackSkillUnit;
		playerStatsData.TotalSkillPoints -= Singleton<cData>.Instance.GameData.AttackSkillUnit;
		playerStatsData.AddedAttack += Singleton<cData>.Instance.GameData.AttackUnitBonus;
		Singleton<cPlayerStatsView>.Instance.setSkillPointsToSpendLabel(playerStatsData.TotalSkillPoints);
		// The label shows the saved attack plus the pending bonus, not the pending bonus alone.
		Singleton<cPlayerStatsView>.Instance.setAddAttackLabel(Singleton<cData>.Instance.PlayerData.SkillAttack + playerStatsData.AddedAttack);
		
		CalculateTotalAttackBonus();
		DisablePlusButtons();
		Singleton<cPlayerStatsView>.Instance.EnableAllocationButton();
	}
	
	public void AddDefense()
	{
		if(playerStatsData.TotalSkillPoints < 1)
		{
			return;
		}
		
		playerStatsData.SkillPointsChanged = true;
		
		playerStatsData.DefenseSkillPoints += Singleton<cData>.Instance.GameData.DefenseSkillUnit;
		playerStatsData.TotalSkillPoints -= Singleton<cData>.Instance.GameData.DefenseSkillUnit;
		playerStatsData.AddedDefense += Singleton<cData>.Instance.GameData.DefenseUnitBonus;
		Singleton<cPlayerStatsView>.Instance.setSkillPointsToSpendLabel(playerStatsData.TotalSkillPoints);
		Singleton<cPlayerStatsView>.Instance.setAddDefenseLabel(Singleton<cData>.Instance.PlayerData.SkillDefense + playerStatsData.AddedDefense);
		
		CalculateTotalDefenseBonus();
		Singleton<cPlayerStatsView>.Instance.EnableAllocationButton();
		DisablePlusButtons();
	}
	
	/// <summary>
	/// Unlike attack and defense, energy has no power recalculation. Both energy labels get the
	/// same value, EnergyCap plus the pending AddedEnergy.
	/// </summary>
	public void AddEnergy()
	{
		if(playerStatsData.TotalSkillPoints < 1)
		{
			return;
		}
		
		playerStatsData.SkillPointsChanged = true;
		
		playerStatsData.EnergySkillPoints += Singleton<cData>.Instance.GameData.EnergySkillUnit;
		playerStatsData.TotalSkillPoints -= Singleton<cData>.Instance.GameData.EnergySkillUnit;
		playerStatsData.AddedEnergy += Singleton<cData>.Instance.GameData.EnergyUnitBonus;
		Singleton<cPlayerStatsView>.Instance.EnableAllocationButton();
		Singleton<cPlayerStatsView>.Instance.setSkillPointsToSpendLabel(playerStatsData.TotalSkillPoints);
		Singleton<cPlayerStatsView>.Instance.setAddEnergyLabel(Singleton<cData>.Instance.PlayerData.EnergyCap + playerStatsData.AddedEnergy);
		Singleton<cPlayerStatsView>.Instance.setTotalEnergyLabel(Singleton<cData>.Instance.PlayerData.EnergyCap + playerStatsData.AddedEnergy);
		
		DisablePlusButtons();
	}
	
	public void AddStamina()
	{
		if(playerStatsData.TotalSkillPoints < 1)
		{
			return;
		}
		
		playerStatsData.SkillPointsChanged = true;
		
		playerStatsData.StaminaSkillPoints += Singleton<cData>.Instance.GameData.StaminaSkillUnit;
		playerStatsData.TotalSkillPoints -= Singleton<cData>.Instance.GameData.StaminaSkillUnit;
		playerStatsData.AddedStamina += Singleton<cData>.Instance.GameData.StaminaUnitBonus;
		Singleton<cPlayerStatsView>.Instance.EnableAllocationButton();
		Singleton<cPlayerStatsView>.Instance.setSkillPointsToSpendLabel(playerStatsData.TotalSkillPoints);
		Singleton<cPlayerStatsView>.Instance.setAddStaminaLabel(Singleton<cData>.Instance.PlayerData.StaminaCap + playerStatsData.AddedStamina);
		Singleton<cPlayerStatsView>.Instance.setTotalStaminaLabel(Singleton<cData>.Instance.PlayerData.StaminaCap + playerStatsData.AddedStamina);
		
		DisablePlusButtons();
	}
	
	/// <summary>
	/// Example with ArmyCount 10, SkillAttack 5, AttackSkillPoints 3 and AttackUnitBonus 2: the
	/// skill bonus is 6, so attack power is 10 × (5 + 6) = 110.
	/// </summary>
	private void CalculateTotalAttackBonus()
	{
		int attackSkillBonus = playerStatsData.AttackSkillPoints * Singleton<cData>.Instance.GameData.AttackUnitBonus;
		
		float attackPower = Singleton<cData>.Instance.PlayerData.ArmyCount * (Singleton<cData>.Instance.PlayerData.SkillAttack + attackSkillBonus);
		
		Singleton<cPlayerStatsView>.Instance.setAttackSkillBonusLabel(attackPower);
	}
	
	/// <summary>
	/// Same formula as attack, using the defense values: ArmyCount × (SkillDefense +
	/// DefenseSkillPoints × DefenseUnitBonus).
	/// </summary>
	private void CalculateTotalDefenseBonus()
	{
		int defenseSkillBonus = playerStatsData.DefenseSkillPoints * Singleton<cData>.Instance.GameData.DefenseUnitBonus;
		
		float totalDefense = Singleton<cData>.Instance.PlayerData.ArmyCount * (Singleton<cData>.Instance.PlayerData.SkillDefense + defenseSkillBonus);
		
		Singleton<cPlayerStatsView>.Instance.setDefenseSkillBonusLabel(totalDefense);
	}
	
	/// <summary>
	/// This only turns buttons off and never on. Each stat is checked against its own unit cost, so
	/// with 2 points left and StaminaSkillUnit 3 only the stamina button is disabled.
	/// </summary>
	private void DisablePlusButtons()
	{
		if(playerStatsData.TotalSkillPoints < Singleton<cData>.Instance.GameData.AttackSkillUnit)
		{
			Singleton<cPlayerStatsView>.Instance.SetEnabledAttackButton(false);
		}
		
		if(playerStatsData.TotalSkillPoints < Singleton<cData>.Instance.GameData.EnergySkillUnit)
		{
			Singleton<cPlayerStatsView>.Instance.SetEnabledEnergyButton(false);
		}
		
		if(playerStatsData.TotalSkillPoints < Singleton<cData>.Instance.GameData.DefenseSkillUnit)
		{
			Singleton<cPlayerStatsView>.Instance.SetEnabledDefenseButton(false);
		}
		
		if(playerStatsData.TotalSkillPoints < Singleton<cData>.Instance.GameData.StaminaSkillUnit)
		{
			Singleton<cPlayerStatsView>.Instance.SetEnabledStaminaButton(false);
		}
	}
	
	/// <summary>
	/// Turns all four buttons on when any points remain, then lets DisablePlusButtons switch off
	/// the ones that cost more than the pool. With zero points it leaves the buttons as they are.
	/// </summary>
	private void EnablePlusButtons()
	{
		if(playerStatsData.TotalSkillPoints > 0)
		{
			Singleton<cPlayerStatsView>.Instance.SetEnabledAttackButton(true);
			Singleton<cPlayerStatsView>.Instance.SetEnabledDefenseButton(true);
			Singleton<cPlayerStatsView>.Instance.SetEnabledStaminaButton(true);
			Singleton<cPlayerStatsView>.Instance.SetEnabledEnergyButton(true);
			
			DisablePlusButtons();
		}
	}
	
	
	/// <summary>
	/// Called by cPlayerStatsServer after a successful total attack/defense request. It only logs
	/// an error when no session data exists.
	/// </summary>
	public void GetTotalAtkDefComplete(Dictionary<string,object> playerAtkDefDic)
	{
		if(playerStatsData == null)
		{
			DebugUtility.Debug.LogError("PlayerStats Error: GetTotalAtkDef complete and playerStatsData is null");
			return;
		}
	}
	
	public void TotalAtkDefFail()
	{
	}
	
	public void OpenViewHeroesScreen()
	{
		Singleton<cViewYourHeroesDialog>.Instance.Open();
	}
	
	/// <summary>
	/// Values 0 to 4 pick left guardian, left hand, leader, right hand and right guardian in that
	/// order. Any other value does nothing.
	/// </summary>
	public void OpenHeroBookClicked(int championType)
	{
		if(championType == 0)
		{	
			OpenHeroBookWithHero(Singleton<cData>.Instance.PlayerData.LeftGuardian);
		}
		else if(championType == 1)
		{
			OpenHeroBookWithHero(Singleton<cData>.Instance.PlayerData.LeftHand);
		}
		else if(championType == 2)
		{
			OpenHeroBookWithHero(Singleton<cData>.Instance.PlayerData.Leader);
		}
		else if(championType == 3)
		{
			OpenHeroBookWithHero(Singleton<cData>.Instance.PlayerData.RightHand);
		}
		else if(championType == 4)
		{
			OpenHeroBookWithHero(Singleton<cData>.Instance.PlayerData.RightGuardian);
		}
	}
	
	/// <summary>
	/// An empty hero slot is ignored, so the hero book opens only for an assigned hero.
	/// </summary>
	private void OpenHeroBookWithHero(mHero Hero)
	{
		if(Hero != null)
		{
			Singleton<cHeroBookPanel>.Instance.Open(Hero);
		}
	}
	
	/// <summary>
	/// Yes runs ReallocateSkills. No runs CancelReallocation, which does nothing.
	/// </summary>
	public void ReallocateSkillsClicked()
	{	
		Singleton<cYesNoDialog>.Instance.Show(
		"KEY_CONFIRMATION",
		"KEY_ARE_YOU_SURE_REALLOCATION",
		"KEY_YES",
		"KEY_NO",
		ReallocateSkills,
		CancelReallocation);	
	}
	
	/// <summary>
	/// Returns false below level 1. It also returns false when attack and defense are both 0 and
	/// the stamina and energy caps equal exactly the values checked here.
	/// </summary>
	private bool AllowSkillReallocation()
	{	
		if(Singleton<cData>.Instance.PlayerData.Level < 1)
		{
			return false;
		}
		
		if( Singleton<cData>.Instance.PlayerData.SkillAttack == 0 && Singleton<cData>.Instance.PlayerData.SkillDefense == 0 &&
			Singleton<cData>.Instance.PlayerData.StaminaCap == 5 && Singleton<cData>.Instance.PlayerData.EnergyCap == 10)
		{
			return false;
		}
		return true;
	}
	
	public void ReallocateSkills()
	{
		// The loader shown here is hidden by cPlayerStatsServer on both its response path and its
		// error path. Too few gems opens the need-diamonds dialog instead of calling the server.
		if(Singleton<cData>.Instance.PlayerData.Gems >= Singleton<cData>.Instance.GameData.SkillResetCost)
		{
			Singleton<SNSLoader>.Instance.Show();
			Singleton<cPlayerStatsServer>.Instance.ResetSkillPoints();
		}
		else
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg();
		}
	}
	
	public void CancelReallocation()
	{
	}
	
	
	/// <summary>
	/// Gets the user dictionary from a successful reset. The session data is rebuilt from it before
	/// the view resets and the buttons are re-evaluated against the new pool.
	/// </summary>
	public void ReallocationComplete(Dictionary<string,object> dictionary)
	{
		playerStatsData.ResetDataPostReallocate(dictionary);
		
		Singleton<cPlayerStatsView>.Instance.ToggleReallocateButton(AllowSkillReallocation());
		Singleton<cPlayerStatsView>.Instance.Reset();
		EnablePlusButtons();
		Singleton<cPlayerStatsView>.Instance.DisableAllocationButton(playerStatsData.SkillPointsChanged);
		
		
		Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_REALLOCATION_SUCCESFULL", cCommonDialog.dialogButtonType.Ok,null);
		Singleton<cHUD>.Instance.RefreshHudLabels();
	}
	
	/// <summary>
	/// Sends the pending point counts for each stat, not the Added bonus values. Nothing is sent
	/// when no change was made.
	/// </summary>
	private void CallServerToChangeSkills()
	{
		if(playerStatsData.SkillPointsChanged)
		{
			Singleton<SNSLoader>.Instance.Show();	
			
			Singleton<cPlayerStatsServer>.Instance.AssignSkillPoints(playerStatsData.AttackSkillPoints, playerStatsData.DefenseSkillPoints, playerStatsData.StaminaSkillPoints, playerStatsData.EnergySkillPoints);
		}
	}
	
	/// <summary>
	/// The loader was shown in CallServerToChangeSkills. Pressing Ok on the success dialog runs
	/// CheckCloseCondition.
	/// </summary>
	public void ServerChangeSkillsResponse()
	{
		Singleton<SNSLoader>.Instance.Hide();	
		
		playerStatsData.ResetData();
		
		Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_SKILL_POINTS_SUCC_ALLOC", cCommonDialog.dialogButtonType.Ok, CheckCloseCondition);
		
		Singleton<cPlayerStatsView>.Instance.ToggleReallocateButton(AllowSkillReallocation());
		// Clearing the flag turns the allocation button off and stops a later CloseClicked from
		// asking to save.
		playerStatsData.SkillPointsChanged=false;
		Singleton<cPlayerStatsView>.Instance.DisableAllocationButton(playerStatsData.SkillPointsChanged);
		Singleton<cHUD>.Instance.RefreshHudLabels();
	}
	
	private void CheckCloseCondition()
	{
		// ShouldClose is set only by ChangeSkillsAndThenClose, so a save through Done leaves the
		// menu open.
		if(playerStatsData.ShouldClose)
		{
			Close();
		}
	}
	
	public void Done()
	{
		if(playerStatsData.SkillPointsChanged)
		{
			//there are unsaved changes. call service to make sure changes are saved
			CallServerToChangeSkills();	
		}
	}
	
	/// <summary>
	/// Yes saves and closes only after the server confirms through CheckCloseCondition. No closes
	/// at once and drops the pending changes.
	/// </summary>
	public void CloseClicked()
	{
		if(playerStatsData.SkillPointsChanged)
		{
			string title = "PlayerStatsExitConfirm";
			string description = "PlayerStatsUnsavedChangesTxt";
			string yesButtonText = "Yes";
			string noButtonText = "No";
			
			Singleton<cYesNoDialog>.Instance.Show(
				"KEY_CONFIRMATION",
				"KEY_SAVE_SKILL_POINTS_ON_EXIT",
				"KEY_YES",
				"KEY_NO",
				ChangeSkillsAndThenClose,
				Close);	
		}
		else
		{
			Close();
		}
	}
	
	private void ChangeSkillsAndThenClose()
	{
		playerStatsData.ShouldClose = true;
		CallServerToChangeSkills();
	}
	
	/// <summary>
	/// Clears the UI flag and the session data, then re-enables the HUD. Session getters and the
	/// Add methods need a new Open after this.
	/// </summary>
	private void Close()
	{
		Singleton<cIso>.Instance.isUIOpen = false;
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
		Singleton<cPlayerStatsView>.Instance.Close();
		playerStatsData=null;
		IsOpen = false;
		
		Singleton<cHUD>.Instance.EnableHud(false);
		GenericHelper.FreeMemory();
	}
	
	/// <summary>
	/// These getters read the pending session values, so they only hold meaning between Open and
	/// Close.
	/// </summary>
	public int getAttackPoints()
	{
		return playerStatsData.AttackSkillPoints;
	
	}
	
	public int getDefensePoints()
	{
		return playerStatsData.DefenseSkillPoints;
	}
	
	public int getEnergyPoints()
	{
		return playerStatsData.EnergySkillPoints;
	}
	
	public int getStaminaPoints()
	{
		return playerStatsData.StaminaSkillPoints;
	}
	
	public int getTotalSkillPoints()
	{
		return playerStatsData.TotalSkillPoints;
	}
	
	public int getAddedAttack()
	{
		return playerStatsData.AddedAttack;
	}
	
	public int getAddedEnergy()
	{
		return playerStatsData.AddedEnergy;
	}
	
	public int getAddedStamina()
	{
		return playerStatsData.AddedStamina;
	}
	
	public int getAddedDefense()
	{
		return playerStatsData.AddedDefense;
	}
	
	public bool IsOpen
	{
		get
		{
			return this.isOpen;
		}
		private set
		{
			isOpen = value;
		}
	}
}
