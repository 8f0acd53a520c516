/*
 * Shows the result of an evolution. It pairs the hero's base attack, base defense, mastery cap and
 * evolution stars before and after the evolution with masked portraits of the two heroes that were
 * consumed. Open plays a sound, instantiates the panel and pushes it onto the view stack, then
 * fills in localized text and values. It reuses the scale-then-fade-in sequence of the enhancement
 * result panel. Close rebuilds the evolve panel and destroys this panel.
 */
using UnityEngine;
using DG.Tweening;

public class cEvolutionResultPanel : Singleton<cEvolutionResultPanel> {

	private rEvolutionResultPanel evolutionResultPanelRef;
	private GameObject evolutionResultPanel;
	
	protected cEvolutionResultPanel () {
	}

	public void Open (mHero evolvedHero, mHero heroToBeEvolved, mHero feederHero) {
		Color golden = new Color (239.0f / 255.0f, 162.0f / 255.0f, 23.0f / 255.0f, 255.0f / 255.0f);

		cAudio.Instance.PlaySfxEvolutionResult();

		evolutionResultPanel = Instantiate (Resources.Load ("EvolutionResultPanel")) as GameObject;
		// Close is the handler given to the view stack, so backing out of this view and tapping
		// close share one teardown.
		Singleton<cViewStack>.Instance.PushView (evolutionResultPanel, Close);

		evolutionResultPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		evolutionResultPanel.transform.localPosition = Vector3.zero;
		evolutionResultPanel.transform.localScale = Vector3.zero;
		
		evolutionResultPanelRef = evolutionResultPanel.GetComponent<rEvolutionResultPanel> ();

		evolutionResultPanelRef.background.alpha = 0.0f;

		DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence ();
		// The background fade is appended as a callback, so it runs only after the one-second
		// scale-up ends.
		sequence.Append (evolutionResultPanel.transform.DOScale (Vector3.one, 1.0f)).AppendCallback (FadeInBackground).Play ();
		
		LocalizeAllLabels ();

		ShowMaskedOlderHeroes (heroToBeEvolved, feederHero);

		// As on the enhancement result panel, a label turns golden only when the stat did not
		// change across evolution. The comparison uses Attack and Defense, but the labels below
		// show BaseAttack and BaseDefense.
		if (evolvedHero.Attack == heroToBeEvolved.Attack) {
			evolutionResultPanelRef.attackUpdatedValueLabel.color = golden;
		}
		if (evolvedHero.Defense == heroToBeEvolved.Defense) {
			evolutionResultPanelRef.defenseUpdatedValueLabel.color = golden;
		}
		// GetMasteryCap returns a string, so both caps are parsed as integers before comparing. A
		// value that is not numeric would make int.Parse throw before any label text is set.
		if (int.Parse (evolvedHero.GetMasteryCap ()) == int.Parse (heroToBeEvolved.GetMasteryCap ())) {
			evolutionResultPanelRef.masteryUpdatedValueLabel.color = golden;
		}

		evolutionResultPanelRef.attackPreviousValueLabel.text = heroToBeEvolved.BaseAttack.ToString ();
		evolutionResultPanelRef.defensePreviousValueLabel.text = heroToBeEvolved.BaseDefense.ToString ();
		evolutionResultPanelRef.masteryPreviousValueLabel.text = heroToBeEvolved.GetMasteryCap ();

		evolutionResultPanelRef.attackUpdatedValueLabel.text = evolvedHero.BaseAttack.ToString ();
		evolutionResultPanelRef.defenseUpdatedValueLabel.text = evolvedHero.BaseDefense.ToString ();
		evolutionResultPanelRef.masteryUpdatedValueLabel.text = evolvedHero.GetMasteryCap ();

		// Both bonus labels get the fixed text "5% " followed by the localized KEY_STATS_RETAINED
		// string, whatever the heroes are.
		evolutionResultPanelRef.heroToBeEvolvedBonusStatsLabel.text = "5% " + cLocale.Instance.GetString ("KEY_STATS_RETAINED");
		evolutionResultPanelRef.evolutionFeederBonusStatsLabel.text = "5% " + cLocale.Instance.GetString ("KEY_STATS_RETAINED");

		// One star is shown per evolution level: Evolution 3 activates stars 0, 1 and 2. Each star
		// list must hold at least as many sprites as the hero's Evolution value, or indexing
		// throws.
		for (int i = 0; i < heroToBeEvolved.Evolution; i++) {
			UISprite stars = evolutionResultPanelRef.previousEvolutionStarList [i];
			NGUITools.SetActive (stars.gameObject, true);
		}

		for (int i = 0; i < evolvedHero.Evolution; i++) {
			UISprite stars = evolutionResultPanelRef.updatedEvolutionStarList [i];
			NGUITools.SetActive (stars.gameObject, true);
		}

		evolutionResultPanelRef.evolvedHeroNameLabel.text = evolvedHero.GetModifiedHeroName ();
		evolutionResultPanelRef.evolvedHeroImage.mainTexture = evolvedHero.GetImageNameAccToEvolution ();

		cAnalytics.Instance.LogEvent ("Evolution", (float)cData.Instance.PlayerData.Level);
	}

	private void FadeInBackground () {
		DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence ();
		sequence.Append (DG.Tweening.DOTween.ToAlpha (() => evolutionResultPanelRef.background.color,
			x => evolutionResultPanelRef.background.color = x, 1.0f, 0.5f)).Play ();
	}

	private void LocalizeAllLabels () {
		cLocale.Instance.SetLabelString ("KEY_EVOLUTION_RESULT", evolutionResultPanelRef.titleLabel); 
		cLocale.Instance.SetLabelString ("KEY_EVOLUTION_RESULT_GUIDING_TEXT", evolutionResultPanelRef.guidanceLabel); 
		cLocale.Instance.SetLabelString ("KEY_ATTACK", evolutionResultPanelRef.attackLabel); 
		cLocale.Instance.SetLabelString ("KEY_DEFENSE", evolutionResultPanelRef.defenseLabel); 
		cLocale.Instance.SetLabelString ("KEY_MASTERY", evolutionResultPanelRef.masteryLabel); 
		cLocale.Instance.SetLabelString ("KEY_EVOLUTION_STAR", evolutionResultPanelRef.evolutionLabel); 
	}

	/// <summary>
	/// Shows the hero that was evolved and the feeder, each masked with the shared shader. Each
	/// image is then moved by its evolution-dependent offsets so the portrait sits inside its mask.
	/// </summary>
	private void ShowMaskedOlderHeroes (mHero heroToBeEvolved, mHero feederHero) {
		evolutionResultPanelRef.heroToBeEvolvedImage.mainTexture = heroToBeEvolved.GetImageNameAccToEvolution ();

		Vector2 offsets = heroToBeEvolved.GetImageOffsetsAccToEvolution ();

		GenericHelper.MaskTexture (evolutionResultPanelRef.heroToBeEvolvedImage, 
			evolutionResultPanelRef.heroToBeEvolvedMask, offsets, evolutionResultPanelRef.shader);
		
		// The image moves against its offsets, scaled by 1/2.76: offsets (27.6, 13.8) shift it 10
		// left and 5 down. Z is taken from the world position, not the local one.
		evolutionResultPanelRef.heroToBeEvolvedImage.transform.localPosition = 
				new Vector3 (evolutionResultPanelRef.heroToBeEvolvedImage.transform.localPosition.x 
					- offsets.x / 2.76f, evolutionResultPanelRef.heroToBeEvolvedImage.transform.localPosition.y - offsets.y / 2.76f, 
					evolutionResultPanelRef.heroToBeEvolvedImage.transform.position.z);
		
		evolutionResultPanelRef.evolutionFeederImage.mainTexture = feederHero.GetImageNameAccToEvolution ();
		// The offsets variable is reused for the feeder, so the hero's offsets must already have
		// been applied above.
		offsets = feederHero.GetImageOffsetsAccToEvolution ();

		GenericHelper.MaskTexture (evolutionResultPanelRef.evolutionFeederImage,
			evolutionResultPanelRef.evolutionFeederMask, offsets, evolutionResultPanelRef.shader);

		evolutionResultPanelRef.evolutionFeederImage.transform.localPosition = 
				new Vector3 (evolutionResultPanelRef.evolutionFeederImage.transform.localPosition.x 
					- offsets.x / 2.76f, evolutionResultPanelRef.evolutionFeederImage.transform.localPosition.y - offsets.y / 2.76f, 
					evolutionResultPanelRef.evolutionFeederImage.transform.position.z);
	}

	/// <summary>
	/// Closing the evolve panel and opening it again rebuilds the evolve view, so the consumed
	/// feeder no longer appears in it. After that the result panel object is destroyed.
	/// </summary>
	public void Close () {
		evolutionResultPanel = null;

		Singleton<cEvolvePanel>.Instance.Close ();
		Singleton<cEvolvePanel>.Instance.Open ();

		GameObject.Destroy (evolutionResultPanelRef.gameObject);
	}
}
