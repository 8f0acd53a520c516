/*
 * Shows a hero's stats before and after enhancement in a panel loaded from Resources. The panel is
 * pushed onto the view stack with Close as its handler. It grows from zero scale over one second,
 * and only after that does its background fade in. Close ties the panel's lifetime to the enhance
 * flow: it reopens the enhance panel and destroys the panel object.
 */
using UnityEngine;
using DG.Tweening;

public class cEnhancementResultPanel : Singleton<cEnhancementResultPanel> {

	private rEnhancementResultPanel enhancementResultPanelRef;
	private GameObject enhancementResultPanel;

	protected cEnhancementResultPanel () {
	}

	public void Open (mHero enhancedHero, mHero heroToBeEnhanced) {
		// The RGB components are 239/255 ≈ 0.937, 162/255 ≈ 0.635 and 23/255 ≈ 0.090, with full
		// alpha. This color marks the updated-value labels whose stat did not change.
		Color golden = new Color (239.0f / 255.0f, 162.0f / 255.0f, 23.0f / 255.0f, 255.0f / 255.0f);
		
		enhancementResultPanel = Instantiate (Resources.Load ("EnhancementResultPanel")) as GameObject;
		// The panel is registered with Close before it is set up, so the view stack can close it
		// through the same path as the close button.
		Singleton<cViewStack>.Instance.PushView (enhancementResultPanel, Close);
		
		enhancementResultPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		enhancementResultPanel.transform.localPosition = Vector3.zero;
		// Scale starts at zero so the DOScale tween below can grow it to full size. The background
		// alpha is zeroed so FadeInBackground has something to fade in.
		enhancementResultPanel.transform.localScale = Vector3.zero;

		enhancementResultPanelRef = enhancementResultPanel.GetComponent<rEnhancementResultPanel> ();

		enhancementResultPanelRef.background.alpha = 0.0f;

		DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence ();
		// AppendCallback makes the background fade start only after the one-second scale tween
		// ends.
		sequence.Append (enhancementResultPanel.transform.DOScale (Vector3.one, 1.0f)).AppendCallback (FadeInBackground).Play ();

		LocalizeAllLabels ();

		enhancementResultPanelRef.levelPreviousValueLabel.text = heroToBeEnhanced.Level.ToString ();
		enhancementResultPanelRef.attackPreviousValueLabel.text = heroToBeEnhanced.Attack.ToString ();
		enhancementResultPanelRef.defensePreviousValueLabel.text = heroToBeEnhanced.Defense.ToString ();
		enhancementResultPanelRef.masteryPreviousValueLabel.text = heroToBeEnhanced.Mastery.ToString ();
		enhancementResultPanelRef.expValueLabel.text = enhancedHero.Exp.ToString () + "/" 
			+ enhancedHero.GetExpCap ().ToString ();

		// Each updated label turns golden only when the enhanced value equals the previous one. A
		// stat that changed keeps the label's default color.
		if (enhancedHero.Level == heroToBeEnhanced.Level) {
			enhancementResultPanelRef.levelUpdatedValueLabel.color = golden;
		}
		if (enhancedHero.Attack == heroToBeEnhanced.Attack) {
			enhancementResultPanelRef.attackUpdatedValueLabel.color = golden;
		}
		if (enhancedHero.Defense == heroToBeEnhanced.Defense) {
			enhancementResultPanelRef.defenseUpdatedValueLabel.color = golden;
		}
		if (enhancedHero.Mastery == heroToBeEnhanced.Mastery) {
			enhancementResultPanelRef.masteryUpdatedValueLabel.color = golden;
		}

		enhancementResultPanelRef.levelUpdatedValueLabel.text = enhancedHero.Level.ToString ();
		enhancementResultPanelRef.attackUpdatedValueLabel.text = enhancedHero.Attack.ToString ();
		enhancementResultPanelRef.defenseUpdatedValueLabel.text = enhancedHero.Defense.ToString ();
		enhancementResultPanelRef.masteryUpdatedValueLabel.text = enhancedHero.Mastery.ToString ();

		// The fill is the fraction of the exp cap reached: 30 exp with a cap of 120 gives 0.25.
		// The casts to float keep the division from being integer division, which would give 0.
		enhancementResultPanelRef.expProgressBar.fillAmount = (float)enhancedHero.Exp / (float)enhancedHero.GetExpCap ();

		enhancementResultPanelRef.enhancedHeroNameLabel.text = enhancedHero.GetModifiedHeroName ();
		enhancementResultPanelRef.enhancedHeroImage.mainTexture = enhancedHero.GetImageNameAccToEvolution ();

		cAnalytics.Instance.LogEvent ("Enhancement", (float)cData.Instance.PlayerData.Level);
	}

	private void FadeInBackground () {
		DebugUtility.Debug.Log (enhancementResultPanelRef.background.color);

		DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence ();
		// The tween drives the background color's alpha from its current value to 1 over 0.5
		// seconds, through a getter and setter on the stored panel reference.
		sequence.Append (DG.Tweening.DOTween.ToAlpha (() => enhancementResultPanelRef.background.color,
			x => enhancementResultPanelRef.background.color = x, 1.0f, 0.5f)).Play ();
	}

	private void LocalizeAllLabels () {
		cLocale.Instance.SetLabelString ("KEY_ENHANCEMENT_RESULT", enhancementResultPanelRef.titleLabel); 
		cLocale.Instance.SetLabelString ("KEY_LEVEL", enhancementResultPanelRef.levelTextLabel); 
		cLocale.Instance.SetLabelString ("KEY_MASTERY", enhancementResultPanelRef.masteryTextLabel); 
		cLocale.Instance.SetLabelString ("KEY_ATTACK", enhancementResultPanelRef.attackTextLabel); 
		cLocale.Instance.SetLabelString ("KEY_DEFENSE", enhancementResultPanelRef.defenseTextLabel); 
	}

	/// <summary>
	/// Closing the enhance panel and then opening it again rebuilds the enhance view after
	/// enhancement. Only then is the result panel's object destroyed, through its stored component
	/// reference.
	/// </summary>
	public void Close () {
		enhancementResultPanel = null;

		Singleton<cEnhancePanel>.Instance.Close ();
		Singleton<cEnhancePanel>.Instance.Open ();

		GameObject.Destroy (enhancementResultPanelRef.gameObject);
	}
}
