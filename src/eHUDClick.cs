/*
 * Receives HUD button clicks and forwards each one to the singleton that handles it. Most handlers
 * first call cIso.ResetModes, then delegate to cHUD or to a menu's Open. The goals, inventory,
 * gift and feedback handlers skip that reset.
 */
using UnityEngine;
using DebugUtility = ForgeUtility.CsDebug.DebugUtility;

public class eHUDClick : MonoBehaviour
{
	public void GoalsButtonClicked()
	{
		Singleton<cGoals>.Instance.OpenGoalsPanel ();
	}

	public void inventoryBtnClicked ()
	{
		Singleton<cHUD>.Instance.inventoryClicked ();
	}

	public void MenuBtnClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		// In tutorial mode the tutorial opens its own market instead of the main market dialog.
		if (Singleton<cTutorial>.Instance.IsTutorialMode ())
		
			Singleton<cTutorial>.Instance.OpenMarket ();
		
		else
		
			Singleton<cMarket>.Instance.Open (cMarket.MarketType.mainDialog);
		
	}

	public void MoreBtnClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.MoreBtnClicked ();
	}

	public void DominionBtnClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cDominion>.Instance.Open ();
	}

	/// <summary>
	/// Runs a level up check and logs the player's UniqueId. No gift UI is opened here.
	/// </summary>
	public void GiftBtnClicked ()
	{
		Singleton<cLevelUp>.Instance.CheckForLevelUp ();

		global::DebugUtility.Debug.Log (Singleton<cData>.Instance.GameData.UniqueId);

	}

	public void CoinsClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.CoinsClicked ();
		
	}

	public void DiamondsClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.DiamondsClicked ();
		
	}

	public void LevelClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.LevelClicked ();
	}

	public void EnergyClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.EnergyClicked ();		
	}

	public void ReputationClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.ReputationClicked ();
	}

	public void StaminaClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.StaminaClicked ();
	}

	public void InboxClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.InboxClicked ();
		
	}
	
	public void QuestClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.QuestClicked ();
	}
	
	public void LeaderboardClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.LeaderboardClicked ();
	}
	
	public void JobsClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.JobsClicked ();
	}
	
	/// <summary>
	/// The attack button maps to cHUD.RaidsClicked.
	/// </summary>
	public void AttackClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.RaidsClicked ();
	}
	
	public void OfferClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.OfferClicked ();
	}
	
	public void VaultClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.VaultClicked ();
	}
	
	public void SettingsClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.SettingsClicked ();
	}
		
	public void StatBtnClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cHUD>.Instance.StatClicked ();
	}

	public void ChatClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cChat>.Instance.Open ();
	}
	
	public void FeedBackClicked ()
	{
		Singleton<cSettings>.Instance.OpenFeedbackComposer ();
	}

	/// <summary>
	/// Opens the embassy: the player's alliance, or create / join.
	/// </summary>
	public void AllianceEmbassyClicked ()
	{
		Singleton<cIso>.Instance.ResetModes ();
		Singleton<cAllianceEmbassy>.Instance.Open ();
	}
}
