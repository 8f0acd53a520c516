/*
 * Holds the state of one evolution: the hero to evolve, the feeder, the result and the gold cost.
 * It drives the steps between the evolve view, the hero selector, the server and the result panel.
 * The flow runs as follows. The player picks a hero and then a feeder. BeginEvolution checks gold,
 * or asks to pay from the vault. The view plays its first animation and calls back
 * InitialEvolutionAnimationComplete, which sends the request. The server handler calls
 * StartPostEvolveAnimation, and the view later calls OpenEvolutionResultScreen.
 */
using UnityEngine;

public class cEvolvePanel : Singleton<cEvolvePanel> {

	private mHero preEvolutionHero;
	private mHero evolutionFeeder;
	private mHero postEvolutionHero;
	private int evolutionCost;

	protected cEvolvePanel () {
	}

	public void Open () {
		Singleton<cEvolvePanelView>.Instance.Open ();
	}

	public void Close () {
		Singleton<cEvolvePanelView>.Instance.Close ();
	}

	public void SelectHeroToBeEvolved () {
		// The view's animation is paused while the selector is open. StartAgainPausedAnimation
		// resumes it if the selection is abandoned.
		Singleton<cEvolvePanelView>.Instance.PauseAnimation ();
		Singleton<cHeroSelectorScreen>.Instance.OpenForHeroToBeEvolved ();
	}

	public void HeroToBeEvolvedSelected (mHero hero) {
		preEvolutionHero = hero;
		// Choosing a new hero to evolve clears the feeder, so a feeder picked for the previous
		// hero is never carried over.
		evolutionFeeder = null;
		Singleton<cEvolvePanelView>.Instance.UpdateEvolutionViewAfterHeroSelection ();
	}

	public void StartAgainPausedAnimation () {
		Singleton<cEvolvePanelView>.Instance.PlayAnimation ();
	}

	public void SelectFeeder () {
		Singleton<cEvolvePanelView>.Instance.PauseAnimation ();
		Singleton<cHeroSelectorScreen>.Instance.OpenForEvolutionFeeder ();
	}

	public void FeederForEvolutionSelected (mHero hero) {
		evolutionFeeder = hero;
		Singleton<cEvolvePanelView>.Instance.UpdateEvolutionViewAfterFeederSelection ();
	}

	/// <summary>
	/// Gold is checked first, then bank coins. With enough bank coins the vault dialog opens, and
	/// its PurchaseFromVault callback starts the animation with vaultFlag 1. With too little of
	/// both, the need-coins dialog is shown and nothing starts. The check uses evolutionCost as
	/// last set by CalculateEvolutionCost.
	/// </summary>
	public void BeginEvolution () {
		if (cData.Instance.PlayerData.Gold >= evolutionCost) {
			StartInitialEvolveAnimation (0);
		} else if (cData.Instance.PlayerData.BankCoins >= evolutionCost) {
			cVaultDialogView.Instance.Show (null, PurchaseFromVault);
		} else {
			cNeedCurrency.Instance.ShowNeedCoinsDlg ();
		}
	}

	public void PurchaseFromVault (mIsoObjectExt item) {
		StartInitialEvolveAnimation (1);
	}

	/// <summary>
	/// Altar buttons are disabled for the whole animation and request. They are turned back on in
	/// OpenEvolutionResultScreen or ResetEvolutionView.
	/// </summary>
	public void StartInitialEvolveAnimation (int vaultFlag) {
		Singleton<cAltarMainPanel>.Instance.EnableAllAltarButtons (false);
		Singleton<cEvolvePanelView>.Instance.StartInitialEvolveAnimation (vaultFlag);
	}

	/// <summary>
	/// vaultFlag is 0 for a gold payment and 1 for a vault payment. It is passed through the view's
	/// animation unchanged and becomes the last segment of the server request. Both
	/// preEvolutionHero and evolutionFeeder must be set.
	/// </summary>
	public void InitialEvolutionAnimationComplete (int vaultFlag) {
		Singleton<cEvolvePanelServer>.Instance.EvolveHero (preEvolutionHero.HeroInstanceID, evolutionFeeder.HeroInstanceID, vaultFlag);
	}

	public mHero PreEvolutionHero {
		get { return preEvolutionHero; }
	}

	public mHero PostEvolutionHero {
		get { return postEvolutionHero; }
	}

	public mHero EvolutionFeeder {
		get { return evolutionFeeder; }
	}

	public int EvolutionCost {
		get { return evolutionCost; }
	}

	/// <summary>
	/// Cost is a base amount for grade 1 to 5 plus a per-level rate times the levels of both
	/// heroes. For example, a grade 3 hero at level 10 with a level 5 feeder costs the i3041 value
	/// plus 15 times the i3044 value. Any other grade adds no base amount. Both heroes must be
	/// selected, or the level lookups throw.
	/// </summary>
	public void CalculateEvolutionCost () {
		int heroEvolveCost = 0;
		if (cEvolvePanel.Instance.PreEvolutionHero.Grade == 5) {
			heroEvolveCost = GenericHelper.GetInt ("i3043", cData.Instance.GameData.EvolutionSettings);
		} else if (cEvolvePanel.Instance.PreEvolutionHero.Grade == 4) {
			heroEvolveCost = GenericHelper.GetInt ("i3042", cData.Instance.GameData.EvolutionSettings);
		} else if (cEvolvePanel.Instance.PreEvolutionHero.Grade == 3) {
			heroEvolveCost = GenericHelper.GetInt ("i3041", cData.Instance.GameData.EvolutionSettings);
		} else if (cEvolvePanel.Instance.PreEvolutionHero.Grade == 2) {
			heroEvolveCost = GenericHelper.GetInt ("i3040", cData.Instance.GameData.EvolutionSettings);
		} else if (cEvolvePanel.Instance.PreEvolutionHero.Grade == 1) {
			heroEvolveCost = GenericHelper.GetInt ("i3039", cData.Instance.GameData.EvolutionSettings);
		}
		evolutionCost = heroEvolveCost +
		preEvolutionHero.Level * GenericHelper.GetInt ("i3044", cData.Instance.GameData.EvolutionSettings) +
		evolutionFeeder.Level * GenericHelper.GetInt ("i3044", cData.Instance.GameData.EvolutionSettings);
	}
	
	public void ShowNotEnoughGoldDialog () {
		cCommonDialog.Instance.Show ("KEY_OOPS", "KEY_LOST_COINS",
			cCommonDialog.dialogButtonType.Ok, ResetEvolutionView);
	}

	public void StartPostEvolveAnimation (mHero evolvedHero, mHero heroToBeEvolved, mHero feederHero) {
		// The heroes sent back by the server replace the locally selected ones, so the result
		// screen shows the server's data.
		postEvolutionHero = evolvedHero;
		preEvolutionHero = heroToBeEvolved;
		evolutionFeeder = feederHero;
		Singleton<cEvolvePanelView>.Instance.StartPostEvolutionAnimation ();
	}

	public void OpenEvolutionResultScreen () {
		Singleton<cAltarMainPanel>.Instance.UpdateResourceLabels ();
		Singleton<cAltarMainPanel>.Instance.EnableAllAltarButtons (true);

		Singleton<cEvolutionResultPanel>.Instance.Open (postEvolutionHero, preEvolutionHero, evolutionFeeder);
	}

	/// <summary>
	/// All three heroes are cleared before the view is closed and reopened, so the rebuilt view
	/// starts with nothing selected. The altar buttons are enabled again here because no result
	/// screen will follow.
	/// </summary>
	public void ResetEvolutionView () {
		preEvolutionHero = null;
		postEvolutionHero = null;
		evolutionFeeder = null;

		Singleton<cAltarMainPanel>.Instance.EnableAllAltarButtons (true);
		Singleton<cEvolvePanelView>.Instance.Close ();
		Singleton<cEvolvePanelView>.Instance.Open ();
	}
}
