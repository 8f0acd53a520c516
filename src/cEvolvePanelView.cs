/*
 * Runs the evolve panel's view. It spawns the panel prefab under the HUD camera, then redraws the
 * hero and feeder slots, cost label, buttons and tweens as the player makes each pick and then
 * evolves. Hero data, the cost and the next steps live in the cEvolvePanel singleton; this class
 * only reads from it and calls back into it. Every method except Close uses the cached
 * rEvolvePanel, so Open must run first. Looping pulse tweens are tracked by string id, so each
 * step can stop the pulse that guided the last step and start the next one.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;

public class cEvolvePanelView : Singleton<cEvolvePanelView> { // View for Evolve Panel
	
	/// <summary>
	/// Component on the spawned prefab root holding every widget this view touches; null before
	/// Open and after Close.
	/// </summary>
	private rEvolvePanel evolvePanelRef;
	private GameObject evolvePanel;
	
	protected cEvolvePanelView(){
	}
	
	public void Open(){
		// The prefab is loaded from a Resources folder by name, so renaming or moving the asset
		// breaks this line at runtime.
		evolvePanel = Instantiate(Resources.Load("EvolvePanel")) as GameObject;
		
		// Parenting to the HUD camera puts the panel in the HUD's space; the local reset that
		// follows centres it at unit scale.
		evolvePanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		evolvePanel.transform.localPosition = Vector3.zero;
		evolvePanel.transform.localScale = Vector3.one;
		
		evolvePanelRef = evolvePanel.GetComponent<rEvolvePanel>();
		Init();	
	}
	
	/// <summary>
	/// Puts the panel in its empty state: placeholders shown, cost 0, and the hero card pulsing to
	/// ask for the first pick.
	/// </summary>
	public void Init(){
		NGUITools.SetActive(evolvePanelRef.defaultHeroImage.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.defaultFeederImage.gameObject, true);
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_SELECT_IDENTICAL_HERO", evolvePanelRef.evolutionInfoLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_EVOLUTION_GUIDING_TEXT", evolvePanelRef.evolutionDetailsLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_EVOLVE", evolvePanelRef.evolutionButtonLabel);
		
		evolvePanelRef.evolutionCostLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COST") + ":";
		evolvePanelRef.evolutionCostValueLabel.text = "0";
		
		AnimateScaleUpScaleDown(evolvePanelRef.heroToBeEvolvedCard, "HERO_TO_BE_EVOLVED_ANIMATION");
		
		// These set the Behaviour enabled flag, which is a separate flag from the isEnabled
		// property that EnableAllButton sets.
		evolvePanelRef.feederButton.enabled = false;
		evolvePanelRef.evolveButton.enabled = false;
	}
	
	public void UpdateEvolutionViewAfterHeroSelection(){	
		// Both pulses are stopped because this runs on the first pick and again whenever the hero
		// is re-picked, including after a feeder was chosen.
		KillAnimation("HERO_TO_BE_EVOLVED_ANIMATION");
		KillAnimation("EVOLVE_BUTTON_ANIMATION");
		
		// The feeder slot goes back to its placeholder, so a feeder shown for an earlier hero is
		// hidden.
		NGUITools.SetActive(evolvePanelRef.defaultFeederImage.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.feederImage.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.feederNameLabel.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.feederAttackDefenseValueHolder.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.feederProgressBarHolder.gameObject, false);
		
		NGUITools.SetActive(evolvePanelRef.defaultHeroImage.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.heroImage.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.heroNameLabel.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.heroAttackDefenseValueHolder.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.heroProgressBarHolder.gameObject, true);
		
		evolvePanelRef.heroNameLabel.text = Singleton<cEvolvePanel>.Instance.PreEvolutionHero.GetModifiedHeroName();
		evolvePanelRef.heroLevelLabel.text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ": " + Singleton<cEvolvePanel>.Instance.PreEvolutionHero.Level + "/" + Singleton<cEvolvePanel>.Instance.PreEvolutionHero.GetMaxLevel();
		evolvePanelRef.heroAttackLabel.text = Singleton<cEvolvePanel>.Instance.PreEvolutionHero.Attack.ToString();
		evolvePanelRef.heroDefenseLabel.text = Singleton<cEvolvePanel>.Instance.PreEvolutionHero.Defense.ToString();
		evolvePanelRef.heroMasteryLabel.text = Singleton<cEvolvePanel>.Instance.PreEvolutionHero.Mastery.ToString() + "/" + Singleton<cEvolvePanel>.Instance.PreEvolutionHero.GetMasteryCap();
		// The float casts keep the division fractional; level 15 of max 60 fills the bar to 0.25.
		evolvePanelRef.heroProgressBar.fillAmount = (float) Singleton<cEvolvePanel>.Instance.PreEvolutionHero.Level / (float) Singleton<cEvolvePanel>.Instance.PreEvolutionHero.GetMaxLevel();
		evolvePanelRef.heroImage.mainTexture = Singleton<cEvolvePanel>.Instance.PreEvolutionHero.GetImageNameAccToEvolution();
		
		// Order Icon
		foreach(var icon in evolvePanelRef.heroOrderIconList)
			NGUITools.SetActive(icon.gameObject, false);
		// Order is treated as 1-based: Order 1 shows index 0. An Order of 0 or above the list
		// length throws.
		NGUITools.SetActive(evolvePanelRef.heroOrderIconList[Singleton<cEvolvePanel>.Instance.PreEvolutionHero.Order - 1].gameObject, true);
		// Evolution Stars
		for(int i=0; i<4; i++)
			NGUITools.SetActive(evolvePanelRef.heroEvolutionStarList[i].gameObject, false);
		// After all four stars are hidden, the first Evolution stars are shown; Evolution 2 lights
		// indexes 0 and 1. The star list needs at least four entries.
		for(int i=0; i<Singleton<cEvolvePanel>.Instance.PreEvolutionHero.Evolution; i++)
			NGUITools.SetActive(evolvePanelRef.heroEvolutionStarList[i].gameObject, true);
		
		AnimateScaleUpScaleDown(evolvePanelRef.feederCard, "EVOLUTION_FEEDER_ANIMATION");
		
		evolvePanelRef.evolutionCostValueLabel.text = "0";
		
		evolvePanelRef.feederButton.enabled = true;
		evolvePanelRef.evolveButton.enabled = false;
	}
	
	public void UpdateEvolutionViewAfterFeederSelection(){
		NGUITools.SetActive(evolvePanelRef.defaultFeederImage.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.feederImage.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.feederNameLabel.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.feederAttackDefenseValueHolder.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.feederProgressBarHolder.gameObject, true);
		
		evolvePanelRef.feederNameLabel.text = Singleton<cEvolvePanel>.Instance.EvolutionFeeder.GetModifiedHeroName();
		evolvePanelRef.feederLevelLabel.text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ": " + Singleton<cEvolvePanel>.Instance.EvolutionFeeder.Level + "/" + Singleton<cEvolvePanel>.Instance.EvolutionFeeder.GetMaxLevel();
		evolvePanelRef.feederAttackLabel.text = Singleton<cEvolvePanel>.Instance.EvolutionFeeder.Attack.ToString();
		evolvePanelRef.feederDefenseLabel.text = Singleton<cEvolvePanel>.Instance.EvolutionFeeder.Defense.ToString();
		// Unlike the hero slot, the feeder's mastery is shown without its cap.
		evolvePanelRef.feederMasteryLabel.text = Singleton<cEvolvePanel>.Instance.EvolutionFeeder.Mastery.ToString();
		evolvePanelRef.feederProgressBar.fillAmount = (float) Singleton<cEvolvePanel>.Instance.EvolutionFeeder.Level / (float) Singleton<cEvolvePanel>.Instance.EvolutionFeeder.GetMaxLevel();
		evolvePanelRef.feederImage.mainTexture = Singleton<cEvolvePanel>.Instance.EvolutionFeeder.GetImageNameAccToEvolution();

		// Order Icon
		foreach(var icon in evolvePanelRef.feederOrderIconList)
			NGUITools.SetActive(icon.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.feederOrderIconList[Singleton<cEvolvePanel>.Instance.EvolutionFeeder.Order - 1].gameObject, true);
		// Evolution Stars
		for(int i=0; i<4; i++)
			NGUITools.SetActive(evolvePanelRef.feederEvolutionStarList[i].gameObject, false);
		for(int i=0; i<Singleton<cEvolvePanel>.Instance.EvolutionFeeder.Evolution; i++)
			NGUITools.SetActive(evolvePanelRef.feederEvolutionStarList[i].gameObject, true);
		
		// The cost is recalculated before it is read on the next lines, so the label shows the
		// value for this hero and feeder pair.
		Singleton<cEvolvePanel>.Instance.CalculateEvolutionCost();		
		evolvePanelRef.evolutionCostLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COST") + ":";
		evolvePanelRef.evolutionCostValueLabel.text = Singleton<cEvolvePanel>.Instance.EvolutionCost.ToString();

		KillAnimation("EVOLUTION_FEEDER_ANIMATION");
		
		// The pulse is built on the button's UISprite, because AnimateScaleUpScaleDown takes a
		// sprite.
		AnimateScaleUpScaleDown(evolvePanelRef.evolveButton.GetComponent<UISprite>(), "EVOLVE_BUTTON_ANIMATION");
		
		evolvePanelRef.evolveButton.enabled = true;
	}
	
	/// <summary>
	/// Returns both slots to their placeholders and restarts the hero pulse, matching Init without
	/// reloading the localized labels.
	/// </summary>
	public void UpdateViewAfterEvolution(){
		NGUITools.SetActive(evolvePanelRef.defaultFeederImage.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.feederImage.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.feederNameLabel.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.feederAttackDefenseValueHolder.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.feederProgressBarHolder.gameObject, false);
		
		NGUITools.SetActive(evolvePanelRef.defaultHeroImage.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.heroImage.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.heroNameLabel.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.heroAttackDefenseValueHolder.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.heroProgressBarHolder.gameObject, false);
		
		evolvePanelRef.evolutionCostLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COST") + ":";
		evolvePanelRef.evolutionCostValueLabel.text = "0";
		
		AnimateScaleUpScaleDown(evolvePanelRef.heroToBeEvolvedCard, "HERO_TO_BE_EVOLVED_ANIMATION");
		
		evolvePanelRef.feederButton.enabled = false;
		evolvePanelRef.evolveButton.enabled = false;
	}
	
	/// <summary>
	/// vaultFlag is not read here; it is passed on unchanged to the completion callback.
	/// </summary>
	public void StartInitialEvolveAnimation(int vaultFlag){
		KillAnimation("EVOLVE_BUTTON_ANIMATION");
		// Input is blocked for the whole animation; PostEvolutionAnimationComplete unblocks it.
		EnableAllButton(false);
		
		// Alphas are zeroed before the container is activated, so the overlays fade in from
		// nothing.
		evolvePanelRef.darkLayer.alpha = 0;
		evolvePanelRef.glowLayer.alpha = 0;
		NGUITools.SetActive(evolvePanelRef.animationItemsContainer.gameObject, true);	
		
		evolvePanelRef.heroGlow.alpha = 0;
		evolvePanelRef.heroBangGlow.alpha = 0;
		evolvePanelRef.feederGlow.alpha = 0;
		
		NGUITools.SetActive(evolvePanelRef.heroGlow.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.heroBangGlow.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.feederGlow.gameObject, true);
		
		// Phase one (1 s): both cards grow to 1.2, the hideable items fade out, and the dark and
		// glow layers fade in. Phase two (0.25 s): the hero and feeder glows appear and the glow
		// layer dims to 0.6. The callback fires at 1.25 s.
		Sequence seq = DOTween.Sequence();
		seq
			.Append(evolvePanelRef.heroToBeEvolvedCard.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1.0f).SetEase(Ease.OutQuad))
			.Join(evolvePanelRef.feederCard.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1.0f).SetEase(Ease.OutQuad))
			.Join(DOTween.ToAlpha(() => evolvePanelRef.hideableItemsContainer.color, x => evolvePanelRef.hideableItemsContainer.color = x, 0f, 1f))
			.Join(DOTween.ToAlpha(() => evolvePanelRef.darkLayer.color, x => evolvePanelRef.darkLayer.color = x, 1f, 1f))
			.Join(DOTween.ToAlpha(() => evolvePanelRef.glowLayer.color, x => evolvePanelRef.glowLayer.color = x, 1f, 1f))
			.Append(DOTween.ToAlpha(() => evolvePanelRef.heroGlow.color, x => evolvePanelRef.heroGlow.color = x, 1f, 0.25f))
			.Join(DOTween.ToAlpha(() => evolvePanelRef.feederGlow.color, x => evolvePanelRef.feederGlow.color = x, 1f, 0.25f))
			.Join(DOTween.ToAlpha(() => evolvePanelRef.glowLayer.color, x => evolvePanelRef.glowLayer.color = x, 0.6f, 0.25f))
			.AppendCallback(() => Singleton<cEvolvePanel>.Instance.InitialEvolutionAnimationComplete(vaultFlag))
			.Play();
	}
	
	/// <summary>
	/// Phase one (0.25 s): both cards slide to local X 0 and meet. Phase two (0.25 s): the bang
	/// glow and glow layer flash to full. Phase three (1 s): the feeder card, the glows and both
	/// layers fade out, ending at 1.5 s.
	/// </summary>
	public void StartPostEvolutionAnimation(){
		Sequence seq = DOTween.Sequence();
		seq
			.Append(evolvePanelRef.heroToBeEvolvedCard.transform.DOLocalMoveX(0, 0.25f).SetEase(Ease.Linear))
			.Join(evolvePanelRef.feederCard.transform.DOLocalMoveX(0, 0.25f).SetEase(Ease.Linear))
			.Append(DOTween.ToAlpha(() => evolvePanelRef.heroBangGlow.color, x => evolvePanelRef.heroBangGlow.color = x, 1f, 0.25f))
			.Join(DOTween.ToAlpha(() => evolvePanelRef.glowLayer.color, x => evolvePanelRef.glowLayer.color = x, 1f, 0.25f))
			.Append(DOTween.ToAlpha(() => evolvePanelRef.feederCard.color, x => evolvePanelRef.feederCard.color = x, 0f, 1f))
			.Join(DOTween.ToAlpha(() => evolvePanelRef.heroGlow.color, x => evolvePanelRef.heroGlow.color = x, 0f, 1f))
			.Join(DOTween.ToAlpha(() => evolvePanelRef.heroBangGlow.color, x => evolvePanelRef.heroBangGlow.color = x, 0f, 1f))
			.Join(DOTween.ToAlpha(() => evolvePanelRef.darkLayer.color, x => evolvePanelRef.darkLayer.color = x, 0f, 1f))
			.Join(DOTween.ToAlpha(() => evolvePanelRef.glowLayer.color, x => evolvePanelRef.glowLayer.color = x, 0f, 1f))
			.InsertCallback(2, UpdateEvolvedHeroCard)
			.AppendCallback(() => PostEvolutionAnimationComplete())
			.Play();
	}
	
	/// <summary>
	/// Fills the hero slot from PostEvolutionHero, using the same formulas as the hero-selection
	/// update.
	/// </summary>
	public void UpdateEvolvedHeroCard(){
		evolvePanelRef.heroNameLabel.text = Singleton<cEvolvePanel>.Instance.PostEvolutionHero.GetModifiedHeroName();
		evolvePanelRef.heroLevelLabel.text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ": " + Singleton<cEvolvePanel>.Instance.PostEvolutionHero.Level + "/" + Singleton<cEvolvePanel>.Instance.PostEvolutionHero.GetMaxLevel();
		evolvePanelRef.heroAttackLabel.text = Singleton<cEvolvePanel>.Instance.PostEvolutionHero.Attack.ToString();
		evolvePanelRef.heroDefenseLabel.text = Singleton<cEvolvePanel>.Instance.PostEvolutionHero.Defense.ToString();
		evolvePanelRef.heroMasteryLabel.text = Singleton<cEvolvePanel>.Instance.PostEvolutionHero.Mastery.ToString() + "/" + Singleton<cEvolvePanel>.Instance.PostEvolutionHero.GetMasteryCap();
		evolvePanelRef.heroProgressBar.fillAmount = (float) Singleton<cEvolvePanel>.Instance.PostEvolutionHero.Level / (float) Singleton<cEvolvePanel>.Instance.PostEvolutionHero.GetMaxLevel();
		evolvePanelRef.heroImage.mainTexture = Singleton<cEvolvePanel>.Instance.PostEvolutionHero.GetImageNameAccToEvolution();
		
		// Order Icon
		NGUITools.SetActive(evolvePanelRef.heroOrderIconList[Singleton<cEvolvePanel>.Instance.PostEvolutionHero.Order - 1].gameObject, true);
		// Evolution Stars
		for(int i=0; i<4; i++)
			NGUITools.SetActive(evolvePanelRef.heroEvolutionStarList[i].gameObject, false);
		for(int i=0; i<Singleton<cEvolvePanel>.Instance.PostEvolutionHero.Evolution; i++)
			NGUITools.SetActive(evolvePanelRef.heroEvolutionStarList[i].gameObject, true);		
	}
	
	public void PostEvolutionAnimationComplete(){
		// Buttons are re-enabled before the result screen opens.
		EnableAllButton(true);
		Singleton<cEvolvePanel>.Instance.OpenEvolutionResultScreen();
	}
	
	public void EnableAllButton(bool state){
		evolvePanelRef.heroButton.isEnabled = state;
		evolvePanelRef.feederButton.isEnabled = state;
		evolvePanelRef.evolveButton.isEnabled = state;
	}

	public void Close () {	
		// The null check makes a second Close, or a Close before Open, do nothing.
		if(evolvePanelRef != null){
			evolvePanel = null;
			// The rEvolvePanel sits on the spawned root, so destroying its gameObject removes the
			// whole panel.
			Destroy(evolvePanelRef.gameObject);		
			evolvePanelRef = null;
		}
	}
	
	public void preEvolutionServerCallAnimation()
	{
	}
	
	#region Animate Views
	
	/// <summary>
	/// Builds a looping pulse only if no tween with this id exists, so repeated calls don't stack.
	/// One cycle is 0.5 s up to 1.02, 0.5 s down to 0.97, 0.5 s back to 1, then a 3 s hold, for 4.5
	/// s in all; SetLoops(-1) repeats it until it is killed.
	/// </summary>
	public void AnimateScaleUpScaleDown(UISprite sprite, string tweenID){
		List<Tween> idList = DOTween.TweensById(tweenID, false);
		if(idList == null){		
			Sequence seq = DOTween.Sequence();
			seq.Append(sprite.transform.DOScale(new Vector3(1.02f, 1.02f, 1.02f), 0.5f).SetEase(Ease.OutQuad))
				.Append(sprite.transform.DOScale(new Vector3(0.97f, 0.97f, 0.97f), 0.5f).SetEase(Ease.OutQuad))
				.Append(sprite.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutQuad))
				.AppendInterval(3)
				.SetLoops(-1)
				.SetRecyclable(true)
				.Play();
			// The id is what KillAnimation and the lookup above match against, so both must use
			// the same string.
			seq.id = tweenID;
		}
	}
	
	/// <summary>
	/// This pauses every DOTween tween in the game, not only this panel's.
	/// </summary>
	public void PauseAnimation(){
		DOTween.PauseAll();
	}
	
	public void PlayAnimation(){
		DOTween.PlayAll();
	}
	
	/// <summary>
	/// With complete set to false, the target keeps whatever scale it had at that moment rather
	/// than jumping to the tween's end.
	/// </summary>
	public void KillAnimation(string tweenID){
		DOTween.Kill(tweenID, false);
	}
	
	#endregion //Animate Views
}
