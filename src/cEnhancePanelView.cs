/*
 * Drives the visuals of the hero enhancement screen. It spawns the panel prefab under the HUD
 * camera and switches widgets between the empty, hero-selected and feeders-selected states. It
 * also plays the DOTween sequences that feed cards into a hero. All hero and feeder data is read
 * from the cEnhancePanel singleton (PreEnhancementHero, EnhancementFeederList, EnhancementCost,
 * PostEnhancementHero), and this view calls back into it when the initial animation ends and when
 * the result screen should open. Open has to run first, because nearly every method reaches its
 * widgets through the reference Open stores. Looping pulse animations are tagged with string ids
 * so each is started once and later stopped by id.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Single shared view reached through Singleton&lt;cEnhancePanelView&gt;.Instance. It holds only
/// the spawned panel and its reference component, so one enhance panel is tracked at a time and a
/// second Open overwrites both fields.
/// </summary>
public class cEnhancePanelView : Singleton<cEnhancePanelView> {

	/// <summary>
	/// Component on the spawned prefab that exposes the widgets this view touches. It is null
	/// before Open and after Close, and most methods dereference it without a null check.
	/// </summary>
	private rEnhancePanel enhancePanelRef;
	
	/// <summary>
	/// Root of the spawned panel. Close clears this field but destroys the object through
	/// enhancePanelRef.gameObject, which is the same object because Open takes the reference
	/// component from it.
	/// </summary>
	private GameObject enhancePanel;

	/* private constructor for singleton pattern. */
	protected cEnhancePanelView() {}
	
	/*===========================================================================================================================================
	 * ENHANCE PANEL OPEN ===========================================================================================================================*/
	public void Open () {
		
		/* load the enhance-panel from resources folder. */
		enhancePanel = Instantiate (Resources.Load ("EnhancePanel") as GameObject) as GameObject;
		
		/* set the parent of the enhance-panel to HUD camera. */
		enhancePanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		
		/* set the transform properties of the enhance-panel accordingly. */
		enhancePanel.transform.localPosition = Vector3.zero;
		// Parenting to the camera, then zeroing the local position and setting unit scale, puts
		// the panel at the camera's origin at the prefab's own size whatever Instantiate placed it
		// at. Init runs only after enhancePanelRef is stored because it reads every widget through
		// it.
		enhancePanel.transform.localScale = Vector3.one;
		
		/* saving the ref to ref container for future usage. */
		enhancePanelRef = enhancePanel.GetComponent<rEnhancePanel>();
		
		/* initializing the enhance-panel . */
		Init();
	}
	/*--------------------------------------------------------------------------------*/
	
	/*===========================================================================================================================================
	 * ENHANCE PANEL INITIALIZATION ==================================================================================================================*/
	public void Init () {
		/* show the default hero image. */
		NGUITools.SetActive(enhancePanelRef.defaultHeroImage.gameObject, true);
		
		// Each feeder slot shows its placeholder. The feeder image and mask are left as the prefab
		// has them; later states reset all three explicitly.
		foreach (GameObject currentFeederThumbnail in enhancePanelRef.feederThumbnailList) {
			rFeederThumbnail feederThumbnailRef = currentFeederThumbnail.GetComponent<rFeederThumbnail>();
			NGUITools.SetActive(feederThumbnailRef.feederDefaultImage.gameObject, true);
		}
		
		/* applying the localization to texts. */
		Singleton<cLocale>.Instance.SetLabelString("KEY_SELECT_HERO_TO_ENHANCE", enhancePanelRef.selectHeroInfoLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ENHANCE", enhancePanelRef.enhanceButtonLabel);
		
		/* initially disabling the buttons. */
		enhancePanelRef.feederButton.enabled = false;
		// These set the component enabled flag, which is separate from the isEnabled state that
		// EnableAllButton changes. The feeder button stays off until a hero is chosen.
		enhancePanelRef.enhanceButton.enabled = false;
		
		/* begin pulsating effect for hero card. */
		AnimateScaleUpScaleDown( enhancePanelRef.heroToBeEnhancedCard, "HERO_TO_BE_ENHANCED_ANIMATION");
	}
	/*--------------------------------------------------------------------------------*/
	
	/*===========================================================================================================================================
	 * ENHANCEMENT VIEW AFTER HERO SELECTION ===========================================================================================================================*/
	public void UpdateEnhancementViewAfterHeroSelection () {
		
		// Both pulses are stopped by id before the card is filled. On a first selection nothing is
		// running under these ids, so the kill simply matches no tween.
		KillAnimation( "HERO_TO_BE_ENHANCED_ANIMATION");
		KillAnimation( "ENHANCE_BUTTON_ANIMATION");
		
		/* resetting the feeder cards to their default view. */
		foreach (GameObject currentFeederThumbnail in enhancePanelRef.feederThumbnailList) {
			// Slots return to the placeholder because an earlier feeder choice may still be on
			// screen when the hero is changed.
			rFeederThumbnail feederThumbnailRef = currentFeederThumbnail.GetComponent<rFeederThumbnail>();
			NGUITools.SetActive(feederThumbnailRef.feederDefaultImage.gameObject, true);
			NGUITools.SetActive(feederThumbnailRef.feederImage.gameObject, false);
			NGUITools.SetActive(feederThumbnailRef.feederMask.gameObject, false);
		}
		
		/* hiding data to be shown after selection. */
		NGUITools.SetActive(enhancePanelRef.defaultHeroImage.gameObject, false);
		
		/* showing data to be shown after selection. */
		NGUITools.SetActive(enhancePanelRef.enhanceDetailsBackground.gameObject, true);
		NGUITools.SetActive(enhancePanelRef.heroImage.gameObject, true);
		
		// Name, stat and progress holders become visible here. UpdateViewAfterEnhancement hides
		// them again.
		NGUITools.SetActive(enhancePanelRef.heroNameLabel.gameObject, true);
		NGUITools.SetActive(enhancePanelRef.heroAttackDefenseValueHolder.gameObject, true);
		NGUITools.SetActive(enhancePanelRef.heroProgressBarHolder.gameObject, true);
		
		/* updating hero card with hero-stats. */
		enhancePanelRef.heroNameLabel.text				= Singleton<cEnhancePanel>.Instance.PreEnhancementHero.GetModifiedHeroName();
		// Reads as the localized level word, the current level and the cap, for example "Level:
		// 12/40".
		enhancePanelRef.heroLevelLabel.text				= Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ": " + Singleton<cEnhancePanel>.Instance.PreEnhancementHero.Level + "/" + Singleton<cEnhancePanel>.Instance.PreEnhancementHero.GetMaxLevel().ToString();
		enhancePanelRef.heroAttackLabel.text			= Singleton<cEnhancePanel>.Instance.PreEnhancementHero.Attack.ToString();
		enhancePanelRef.heroDefenseLabel.text			= Singleton<cEnhancePanel>.Instance.PreEnhancementHero.Defense.ToString();
		enhancePanelRef.heroMasteryLabel.text			= Singleton<cEnhancePanel>.Instance.PreEnhancementHero.Mastery.ToString() + "/" + Singleton<cEnhancePanel>.Instance.PreEnhancementHero.GetMasteryCap();
		// Both operands are cast to float so the division is not integer division. Level 12 of 40
		// gives a fill of 0.3 rather than 0.
		enhancePanelRef.heroProgressBar.fillAmount		= ( (float) Singleton<cEnhancePanel>.Instance.PreEnhancementHero.Level / (float) Singleton<cEnhancePanel>.Instance.PreEnhancementHero.GetMaxLevel() );
		enhancePanelRef.heroImage.mainTexture			= Singleton<cEnhancePanel>.Instance.PreEnhancementHero.GetImageNameAccToEvolution();
		
		// Every order icon is hidden first so that only one stays visible when the hero changes.
		foreach (var orderIcon in enhancePanelRef.heroOrderIconList) {
			NGUITools.SetActive(orderIcon.gameObject, false);
		}
		// Order is treated as 1-based: order 1 lights element 0. An order of 0, or one past the
		// list size, indexes out of range.
		NGUITools.SetActive(enhancePanelRef.heroOrderIconList[Singleton<cEnhancePanel>.Instance.PreEnhancementHero.Order-1].gameObject, true);
		
		// The first four stars are cleared before the current count is shown, so the star list
		// must hold at least four entries.
		for (int count = 0; count < 4; count++) {
			NGUITools.SetActive(enhancePanelRef.heroEvolutionStarList[count].gameObject, false);
		}
		
		// Stars light from the left. An evolution of 2 turns on elements 0 and 1, and the value
		// must not exceed the list length.
		for (int count = 0; count < Singleton<cEnhancePanel>.Instance.PreEnhancementHero.Evolution; count++) {
			NGUITools.SetActive(enhancePanelRef.heroEvolutionStarList[count].gameObject, true);
		}
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_SELECT_ENHANCEMENT_FEEDERS", enhancePanelRef.enhanceDetailsLabel);
		
		/* hiding cost-icon and labels since no feeder is selected. */
		NGUITools.SetActive(enhancePanelRef.goldIcon.gameObject, false);
		NGUITools.SetActive(enhancePanelRef.enhanceCostLabel.gameObject, false);
		NGUITools.SetActive(enhancePanelRef.enhanceCostValueLabel.gameObject, false);
		
		/* begin pulsating effect for feeder card-back images. */
		AnimateFeedersScaleUpScaleDown( "ENHANCEMENT_FEEDER_ANIMATION" );
		
		/* enabling the feeder-button and disabling the enhance-button. */
		enhancePanelRef.feederButton.enabled = true;
		// The enhance button stays disabled until at least one feeder is chosen in
		// UpdateEnhancementViewAfterFeedersSelection.
		enhancePanelRef.enhanceButton.enabled = false;
	}
	/*--------------------------------------------------------------------------------*/
	
	/*===========================================================================================================================================
	 * ENHANCEMENT VIEW AFTER FEEDERS SELECTION ===========================================================================================================================*/
	public void UpdateEnhancementViewAfterFeedersSelection () {
		
		/* hiding the previously list of feeder cards. */
		foreach (GameObject currentFeederThumbnail in enhancePanelRef.feederThumbnailList) {
			// All slots return to the placeholder first, so when the selection shrinks, slots past
			// the new feeder count are left empty.
			rFeederThumbnail feederThumbnailRef = currentFeederThumbnail.GetComponent<rFeederThumbnail>();
			NGUITools.SetActive(feederThumbnailRef.feederDefaultImage.gameObject, true);
			NGUITools.SetActive(feederThumbnailRef.feederImage.gameObject, false);
			NGUITools.SetActive(feederThumbnailRef.feederMask.gameObject, false);
		}
		
		// count is the slot for the next feeder. Feeders fill slots in list order, so feeder 0
		// goes to slot 0.
		int count = 0;
		List<mHero> feedersList = Singleton<cEnhancePanel>.Instance.EnhancementFeederList;
		
		/* showing new list of feeder cards. */
		foreach (mHero currentHero in feedersList) {
			// The feeder list must not be longer than feederThumbnailList, or this index goes out
			// of range.
			GameObject currentFeederThumbnail = enhancePanelRef.feederThumbnailList[count];
			rFeederThumbnail feederThumbnailRef = currentFeederThumbnail.GetComponent<rFeederThumbnail>();
			NGUITools.SetActive(feederThumbnailRef.feederDefaultImage.gameObject, false);
			NGUITools.SetActive(feederThumbnailRef.feederImage.gameObject, true);
			NGUITools.SetActive(feederThumbnailRef.feederMask.gameObject, true);
			feederThumbnailRef.feederImage.mainTexture = currentHero.GetImageNameAccToEvolution();
			
			// The hero's evolution-dependent offsets serve both as the mask size passed to
			// GenericHelper.MaskTexture and as the shift for the image. Each axis moves down by
			// its offset divided by 1.74, so an offset of 87 shifts 50 units, while z is taken
			// from the mask's world position.
			Vector2 imageSize = currentHero.GetImageOffsetsAccToEvolution();
			GenericHelper.MaskTexture( feederThumbnailRef.feederImage, feederThumbnailRef.feederMask, imageSize, enhancePanelRef.shader);
			
			// offsetting it approx. to adjust it wrt mask.
			feederThumbnailRef.feederImage.transform.localPosition = new Vector3(feederThumbnailRef.feederMask.transform.localPosition.x - imageSize.x/1.74f, feederThumbnailRef.feederMask.transform.localPosition.y - imageSize.y/1.74f, feederThumbnailRef.feederMask.transform.position.z);
			
			count++;
		}
		
		/* if at least 1 feeder is selected then update all labels and enable enhance-button and start pulsating it. */
		if (Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count > 0) {
			
			/* enabling the enhance button. */
			enhancePanelRef.enhanceButton.enabled = true;
			
			/* stop pulsating feeder cards. */
			KillAnimation( "ENHANCEMENT_FEEDER_ANIMATION");
			
			/* begin pulsating effect for enhance-button. */
			AnimateScaleUpScaleDown( enhancePanelRef.enhanceButton.GetComponent<UISprite>(), "ENHANCE_BUTTON_ANIMATION" );
			
			/* updating labels. */
			enhancePanelRef.enhanceDetailsLabel.text = Singleton<cLocale>.Instance.GetString("KEY_CARDS") + ": " + Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count.ToString();
			
			// Cost widgets are shown only when there is at least one feeder. The else branch hides
			// them again when the selection empties. The details label reads, for example, "Cards:
			// 3".
			NGUITools.SetActive(enhancePanelRef.goldIcon.gameObject, true);
			NGUITools.SetActive(enhancePanelRef.enhanceCostLabel.gameObject, true);
			NGUITools.SetActive(enhancePanelRef.enhanceCostValueLabel.gameObject, true);
			
			enhancePanelRef.enhanceCostLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COST") + ":";
			// The number is taken directly from EnhancementCost on cEnhancePanel, so that value
			// must already be updated for the current selection.
			enhancePanelRef.enhanceCostValueLabel.text = Singleton<cEnhancePanel>.Instance.EnhancementCost.ToString();
		}
		/* else disable enhance-button and start pulsating default feeder cards. */
		else {
			
			/* disabling the enhance button. */
			enhancePanelRef.enhanceButton.enabled = false;
			
			/* begin pulsating effect for feeder cards. */
			AnimateFeedersScaleUpScaleDown( "ENHANCEMENT_FEEDER_ANIMATION");
			
			/* updating labels. */
			NGUITools.SetActive(enhancePanelRef.goldIcon.gameObject, false);
			NGUITools.SetActive(enhancePanelRef.enhanceCostLabel.gameObject, false);
			NGUITools.SetActive(enhancePanelRef.enhanceCostValueLabel.gameObject, false);
			
			// AnimateFeedersScaleUpScaleDown starts nothing while its id is running. Reaching this
			// branch several times with zero feeders therefore keeps a single feeder pulse.
			Singleton<cLocale>.Instance.SetLabelString("KEY_SELECT_ENHANCEMENT_FEEDERS", enhancePanelRef.enhanceDetailsLabel);
		}
	}
	/*--------------------------------------------------------------------------------*/
	
	/*===========================================================================================================================================
	 * INITIAL ENHANCEMENT ANIMATION ===========================================================================================================================*/
	public void StartInitialEnhancementAnimation (int vaultFlag) {
		/* play sfx for step1. */
		Singleton<cAudio>.Instance.PlaySfxEnhanceStep1();
		
		/* killing the enhance-button animation tween. */
		KillAnimation( "ENHANCE_BUTTON_ANIMATION");
		
		/* disabling all the buttons. */
		EnableAllButton(false);
		
		/* making dark-layer sprite and glow-layer sprite transparent initially. */
		enhancePanelRef.darkLayer.alpha = 0;
		// Dark and glow layers start fully transparent so the sequence below fades them in from
		// zero.
		enhancePanelRef.glowLayer.alpha = 0;
		
		/* activating animation-container and applying glow-color to hero&bang and feeders. */
		NGUITools.SetActive(enhancePanelRef.animationItemsContainer.gameObject, true);
		
		// Hero glows are zeroed before they are activated, so they appear only as the sequence
		// fades them in.
		enhancePanelRef.heroGlow.alpha = 0;
		enhancePanelRef.heroBangGlow.alpha = 0;
		NGUITools.SetActive(enhancePanelRef.heroGlow.gameObject, true);
		NGUITools.SetActive(enhancePanelRef.heroBangGlow.gameObject, true);
		
		// Only slots holding a selected feeder get an active glow, matching the slots that
		// GlowFeederCards later fades in.
		for (int count = 0; count < Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count; count++) {
			GameObject currentFeederImage = enhancePanelRef.feederThumbnailList[count];
			rFeederThumbnail feederImageRef = currentFeederImage.GetComponent<rFeederThumbnail>();
			feederImageRef.feederGlow.alpha = 0;
			NGUITools.SetActive(feederImageRef.feederGlow.gameObject, true);
		}
		
		// Timeline in seconds. From 0 to 1, the hero card grows to 1.1 while the hideable widgets
		// fade out and the dark and glow layers fade in; FadeOutExtraFeederCards fires at 0. From
		// 1 to 1.25, the hero glow fades in and the glow layer drops to 0.6; GlowFeederCards fires
		// at 1. A 2 second wait follows, so the completion callback fires at about 3.25.
		Sequence enhanceSequence = DOTween.Sequence();
		enhanceSequence
			.Append(enhancePanelRef.heroToBeEnhancedCard.transform.DOScale(new Vector3(1.1f,1.1f,1.1f), 1.0f).SetEase (Ease.OutSine))
			.Join( DOTween.ToAlpha( delegate () { return enhancePanelRef.hideableItemsContainer.color; }, delegate (Color x) { enhancePanelRef.hideableItemsContainer.color = x; }, 0.0f, 1.0f))
			.Join( DOTween.ToAlpha( delegate () { return enhancePanelRef.darkLayer.color; }, delegate (Color x) { enhancePanelRef.darkLayer.color = x; }, 1.0f, 1.0f))
			.Join( DOTween.ToAlpha( delegate () { return enhancePanelRef.glowLayer.color; }, delegate (Color x) { enhancePanelRef.glowLayer.color = x; }, 1.0f, 1.0f))
			.InsertCallback( 0.0f, FadeOutExtraFeederCards)		// certain # of feeders fade out as we have less number of them generally.
			.Append( DOTween.ToAlpha( delegate () { return enhancePanelRef.heroGlow.color; }, delegate (Color x) { enhancePanelRef.heroGlow.color = x; }, 1.0f, 0.25f))
			.Join( DOTween.ToAlpha( delegate () { return enhancePanelRef.glowLayer.color; }, delegate (Color x) { enhancePanelRef.glowLayer.color = x; }, 0.6f, 0.25f))
			.InsertCallback( 1.0f, GlowFeederCards)
			.AppendInterval(2.0f)
			.AppendCallback (delegate () { 
													// vaultFlag is not used by the view. It is passed
													// back unchanged to cEnhancePanel when the sequence
													// ends.
													Singleton<cEnhancePanel>.Instance.InitialEnhancementAnimationComplete(vaultFlag); 
												});
		
		enhanceSequence.Play ();
	}

	/*===========================================================================================================================================
	 * GLOW FEEDER CARDS ===========================================================================================================================*/
	public void GlowFeederCards () {
		// Each selected feeder's glow fades to full over 0.25 s in its own sequence, so all of
		// them run in parallel.
		for (int count = 0; count < Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count; count++) {
			GameObject currentFeederImage = enhancePanelRef.feederThumbnailList[count];
			rFeederThumbnail feederThumbnailRef = currentFeederImage.GetComponent<rFeederThumbnail>();
			Sequence enhanceSequence = DOTween.Sequence();
			enhanceSequence
				.Append( DOTween.ToAlpha( delegate () { return feederThumbnailRef.feederGlow.color; }, delegate (Color x) { feederThumbnailRef.feederGlow.color = x; }, 1.0f, 0.25f));
			
			enhanceSequence.Play ();
		}
	}
	
	/*===========================================================================================================================================
	 * FADE-OUT EXTRA CARDS ===========================================================================================================================*/
	public void FadeOutExtraFeederCards () {
		// maximum 10 feeders are there on bang card.
		for (int count = Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count; count < 10; count++) {
			// Slots from the feeder count up to index 9 fade their card sprite out over 1 s; with
			// 3 feeders, slots 3 to 9 fade. This needs at least 10 thumbnails, and with 10 feeders
			// the loop does nothing.
			GameObject currentFeederThumbnail = enhancePanelRef.feederThumbnailList[count];
			UISprite feederThumbnailImage = currentFeederThumbnail.GetComponent<UISprite>();
			Sequence enhanceSequence = DOTween.Sequence();
			enhanceSequence
				.Append( DOTween.ToAlpha( delegate () { return feederThumbnailImage.color; }, delegate (Color x) { feederThumbnailImage.color = x; }, 0.0f, 1.0f));
			
			enhanceSequence.Play ();
		}
	}
	/*--------------------------------------------------------------------------------*/

	/*===========================================================================================================================================
	 * POST ENHANCEMENT ANIMATION #################################################*/
	public void StartPostEnhancementAnimation () {
		// each card falling down would take 1/4 of the time.
		
		// start falling 1 feeder by 1 at the interval of each 0.25 sec.
		for (int count = 0; count < Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count; count++) {
			// One sequence per feeder, staggered 0.25 s apart. Feeder i waits i × 0.25 s, plays a
			// swoosh, moves to the falling destination in 0.25 s, calls HeroFed on arrival, then
			// fades out in 0.25 s. With 3 feeders, arrivals fall at 0.25, 0.5 and 0.75 s.
			Sequence enhanceSequence = DOTween.Sequence();
			Vector3 moveToPosition = enhancePanelRef.feederCardFallingDestination.transform.localPosition;
			
			float time = count * 0.25f;
			UISprite feederCard = enhancePanelRef.feederThumbnailList[count].GetComponent<UISprite>();
			enhanceSequence
				.AppendInterval( time )
				.AppendCallback( Singleton<cAudio>.Instance.PlaySfxCardSwoosh )
				.Append (enhancePanelRef.feederThumbnailList[count].transform.DOLocalMove( moveToPosition, 0.25f).SetEase (Ease.InExpo))
				.AppendCallback( HeroFed )
				.Append( DOTween.ToAlpha( delegate () { return feederCard.color; }, delegate (Color x) { feederCard.color = x; }, 0.0f, 0.25f));
			
			// Only the last feeder's sequence carries the ending. With 3 feeders it finishes its
			// fade at 1.0 s, then the hero glow, dark layer and glow layer fade to zero over the
			// next second. UpdateEnhancedHeroCard is placed 4 s into this sequence's own timeline.
			// With an empty feeder list no sequence is built, so neither it nor
			// PostEnhancementAnimationComplete is called from here.
			if (count == Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count - 1) {
				enhanceSequence
					.AppendCallback( Singleton<cAudio>.Instance.PlaySfxEnhanceStep2 )
					.Append( DOTween.ToAlpha( delegate () { return enhancePanelRef.heroGlow.color; }, delegate (Color x) { enhancePanelRef.heroGlow.color = x; }, 0.0f, 1.0f))
					.Join( DOTween.ToAlpha( delegate () { return enhancePanelRef.darkLayer.color; }, delegate (Color x) { enhancePanelRef.darkLayer.color = x; }, 0.0f, 1.0f))
					.Join( DOTween.ToAlpha( delegate () { return enhancePanelRef.glowLayer.color; }, delegate (Color x) { enhancePanelRef.glowLayer.color = x; }, 0.0f, 1.0f))
					.InsertCallback( 4.0f, UpdateEnhancedHeroCard)
					.AppendCallback( PostEnhancementAnimationComplete );
			}
			
			// Recyclable lets DOTween reuse the sequence object once it completes, so no reference
			// to it is kept.
			enhanceSequence.SetRecyclable(true);
			enhanceSequence.Play ();
		}
		
	}
	
	/// <summary>
	/// One pulse of the hero card per fed card, lasting 0.45 s. The card grows to 1.15 while the
	/// bang glow and glow layer flash to full. It then returns to 1.0 as the bang glow clears and
	/// the glow layer settles at 0.6. Finally it goes back to 1.1, the scale the initial animation
	/// left it at.
	/// </summary>
	public void HeroFed () {
		Sequence heroFedSequence = DOTween.Sequence();
		heroFedSequence
			.Append(enhancePanelRef.heroToBeEnhancedCard.transform.DOScale(new Vector3(1.15f,1.15f,1.15f), 0.15f).SetEase (Ease.OutSine))
			.Join( DOTween.ToAlpha( delegate () { return enhancePanelRef.heroBangGlow.color; }, delegate (Color x) { enhancePanelRef.heroBangGlow.color = x; }, 1.0f, 0.15f))
			.Join( DOTween.ToAlpha( delegate () { return enhancePanelRef.glowLayer.color; }, delegate (Color x) { enhancePanelRef.glowLayer.color = x; }, 1.0f, 0.15f))
			.Append(enhancePanelRef.heroToBeEnhancedCard.transform.DOScale(new Vector3(1.0f,1.0f,1.0f), 0.15f).SetEase (Ease.OutSine))
			.Join( DOTween.ToAlpha( delegate () { return enhancePanelRef.heroBangGlow.color; }, delegate (Color x) { enhancePanelRef.heroBangGlow.color = x; }, 0.0f, 0.15f))
			.Join( DOTween.ToAlpha( delegate () { return enhancePanelRef.glowLayer.color; }, delegate (Color x) { enhancePanelRef.glowLayer.color = x; }, 0.6f, 0.15f))
			.Append(enhancePanelRef.heroToBeEnhancedCard.transform.DOScale(new Vector3(1.1f,1.1f,1.1f), 0.15f).SetEase (Ease.OutSine));
		
		heroFedSequence.SetRecyclable(true);
		heroFedSequence.Play ();
	}
	
	/// <summary>
	/// Repeats the hero-selection card fill with PostEnhancementHero, so the card shows the
	/// enhanced stats. The same list-size rules for order icons and evolution stars apply.
	/// </summary>
	public void UpdateEnhancedHeroCard () {
		/* updating hero card with score stats. (After enhancement.) */
		enhancePanelRef.heroNameLabel.text				= Singleton<cEnhancePanel>.Instance.PostEnhancementHero.GetModifiedHeroName();
		enhancePanelRef.heroLevelLabel.text				= Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ": " + Singleton<cEnhancePanel>.Instance.PostEnhancementHero.Level + "/" + Singleton<cEnhancePanel>.Instance.PostEnhancementHero.GetMaxLevel().ToString();
		enhancePanelRef.heroAttackLabel.text			= Singleton<cEnhancePanel>.Instance.PostEnhancementHero.Attack.ToString();
		enhancePanelRef.heroDefenseLabel.text			= Singleton<cEnhancePanel>.Instance.PostEnhancementHero.Defense.ToString();
		enhancePanelRef.heroMasteryLabel.text			= Singleton<cEnhancePanel>.Instance.PostEnhancementHero.Mastery.ToString() + "/" + Singleton<cEnhancePanel>.Instance.PostEnhancementHero.GetMasteryCap();
		enhancePanelRef.heroProgressBar.fillAmount		= ( (float) Singleton<cEnhancePanel>.Instance.PostEnhancementHero.Level / (float) Singleton<cEnhancePanel>.Instance.PostEnhancementHero.GetMaxLevel() );
		enhancePanelRef.heroImage.mainTexture			= Singleton<cEnhancePanel>.Instance.PostEnhancementHero.GetImageNameAccToEvolution();
		
		// Unlike the pre-enhancement fill, the order icons are not cleared first, so this only
		// turns on the icon for the current order.
		NGUITools.SetActive(enhancePanelRef.heroOrderIconList[Singleton<cEnhancePanel>.Instance.PostEnhancementHero.Order-1].gameObject, true);
		
		for (int count = 0; count < 4; count++) {
			NGUITools.SetActive(enhancePanelRef.heroEvolutionStarList[count].gameObject, false);
		}
		
		for (int count = 0; count < Singleton<cEnhancePanel>.Instance.PostEnhancementHero.Evolution; count++) {
			NGUITools.SetActive(enhancePanelRef.heroEvolutionStarList[count].gameObject, true);
		}
	}
	
	/// <summary>
	/// Runs last in the post-enhancement animation. Buttons get their isEnabled state back before
	/// cEnhancePanel opens the result screen.
	/// </summary>
	public void PostEnhancementAnimationComplete () {
		/* playing enhancement success jingle. */
		Singleton<cAudio>.Instance.PlaySfxEnhancement();
		
		/* enabling all the buttons. */
		EnableAllButton(true);
		
		/* after animation is complete open enhancement result panel. */
		Singleton<cEnhancePanel>.Instance.OpenEnhancementResultScreen();
	}

	/// <summary>
	/// Sets isEnabled on the hero, feeder and enhance buttons together. This is a different
	/// property from the component enabled flag that Init and the update methods set, so the two
	/// are tracked independently.
	/// </summary>
	public void EnableAllButton (bool state) {
		enhancePanelRef.heroButton.isEnabled = state;
		enhancePanelRef.feederButton.isEnabled = state;
		enhancePanelRef.enhanceButton.isEnabled = state;
	}
	
	/*===========================================================================================================================================
	 * UPDATE ENHANCEMENT VIEW AFTER FEEDING SUCCESS =================================================================================================*/
	public void UpdateViewAfterEnhancement () {
		/* show the default hero image. */
		NGUITools.SetActive(enhancePanelRef.defaultHeroImage.gameObject, true);
		
		/* hide the current enhanced-hero card. */
		NGUITools.SetActive(enhancePanelRef.heroImage.gameObject, false);
		// Hides the hero details that the hero-selection update showed, returning the card to the
		// choose-a-hero state.
		NGUITools.SetActive(enhancePanelRef.heroNameLabel.gameObject, false);
		NGUITools.SetActive(enhancePanelRef.heroAttackDefenseValueHolder.gameObject, false);
		NGUITools.SetActive(enhancePanelRef.heroProgressBarHolder.gameObject, false);
		
		// reset feeder cards with default view.
		foreach (GameObject currentFeederThumbnail in enhancePanelRef.feederThumbnailList) {
			rFeederThumbnail feederThumbnailRef = currentFeederThumbnail.GetComponent<rFeederThumbnail>();
			NGUITools.SetActive(feederThumbnailRef.feederDefaultImage.gameObject, true);
			NGUITools.SetActive(feederThumbnailRef.feederImage.gameObject, false);
			NGUITools.SetActive(feederThumbnailRef.feederMask.gameObject, false);
		}
		
		// The details label returns to the prompt for picking a hero.
		Singleton<cLocale>.Instance.SetLabelString("KEY_SELECT_HERO_TO_ENHANCE", enhancePanelRef.enhanceDetailsLabel);
		
		/* show the animating hero. */
		AnimateScaleUpScaleDown( enhancePanelRef.heroToBeEnhancedCard, "HERO_TO_BE_ENHANCED_ANIMATION");
		
		/* following object is disabled initially. */
		enhancePanelRef.feederButton.enabled = false;
		// These use the enabled flag, as Init does, while isEnabled has already been restored by
		// EnableAllButton(true).
		enhancePanelRef.enhanceButton.enabled = false;
	}
	
	/*===========================================================================================================================================
	 * APPLY SHADER TO FEEDER MASK ===========================================================================================================*/
	public void ApplyShader () {
		// we have fixed offsets since card has static place holder.
		float width = 24.0f-73.0f;
		// Fixed mask size for slot 0 only: width 24 − 73 = −49 and height 28 − 70 = −42, both
		// negative.
		float height = 28.0f-70.0f;
		
		GameObject currentFeederThumbnail = enhancePanelRef.feederThumbnailList[0];
		rFeederThumbnail feederThumbnailRef = currentFeederThumbnail.GetComponent<rFeederThumbnail>();
		
		// The image then moves by −width/2 + 2 and −height/2 + 2, which is 26.5 right and 23 up.
		// The shift is added to the image's current position, so each call moves it again.
		GenericHelper.MaskTexture( feederThumbnailRef.feederImage, feederThumbnailRef.feederMask, new Vector2(width,height), enhancePanelRef.shader);
		
		// offsetting it approx. to adjust it wrt mask.
		feederThumbnailRef.feederImage.transform.localPosition = new Vector3(feederThumbnailRef.feederImage.transform.localPosition.x - width/2 + 2, feederThumbnailRef.feederImage.transform.localPosition.y - height/2 + 2, feederThumbnailRef.feederImage.transform.position.z);
	}

	/*===========================================================================================================================================
	 * ENHANCE PANEL CLOSE ===========================================================================================================================*/
	public void Close () {
		
		// The null check makes a second Close, or a Close before Open, do nothing.
		if (enhancePanelRef != null) {
			enhancePanel = null;
			// Destroying the root also removes every child widget the reference component points
			// to.
			Object.Destroy(enhancePanelRef.gameObject);
			enhancePanelRef = null;
		}
	}

	/*===========================================================================================================================================
	 * ANIMATION EFFECTS ===========================================================================================================================*/
	public void AnimateScaleUpScaleDown (UISprite sprite, string tweenID)
	{
		// Starts a looping pulse only when DOTween finds no tween under tweenID, so repeated calls
		// while the id is running add nothing. One cycle lasts 4.5 s: up to 1.02, down to 0.97 and
		// back to 1.0 at 0.5 s each, then a 3 s rest.
		List<Tween> hasTween = DOTween.TweensById (tweenID);
		if (hasTween == null) {
			Sequence puslateSequence = DOTween.Sequence();
			puslateSequence
				.Append (sprite.transform.DOScale(new Vector3(1.02f,1.02f,1.02f),0.5f).SetEase(Ease.OutSine))
				.Append (sprite.transform.DOScale(new Vector3(0.97f,0.97f,0.97f),0.5f).SetEase(Ease.OutSine))
				.Append (sprite.transform.DOScale(new Vector3(1.0f,1.0f,1.0f),0.5f).SetEase(Ease.OutSine))
				.AppendInterval(3.0f);
			// A loop count of −1 repeats forever, so the pulse lasts until KillAnimation is called
			// with the same id.
			puslateSequence.SetLoops(-1);
			puslateSequence.SetRecyclable(true);
			puslateSequence.Play();
			// The id is assigned after Play but within the same call, so a later lookup or kill by
			// id finds this sequence.
			puslateSequence.id = tweenID;
		}
	}

	/// <summary>
	/// Same 4.5 s pulse and id guard as AnimateScaleUpScaleDown, but the feeder button sprite and
	/// the feeder cards container scale together in each step.
	/// </summary>
	public void AnimateFeedersScaleUpScaleDown (string tweenID)
	{
		List<Tween> hasTween = DOTween.TweensById (tweenID);
		if (hasTween == null) {
			
			Sequence puslateSequence = DOTween.Sequence();
			puslateSequence
					.Append (enhancePanelRef.feederButton.GetComponent<UISprite>().transform.DOScale(new Vector3(1.02f,1.02f,1.02f),0.5f).SetEase(Ease.OutSine))
					.Join (enhancePanelRef.feederCardsContainer.transform.DOScale(new Vector3(1.02f,1.02f,1.02f),0.5f).SetEase(Ease.OutSine))
					.Append (enhancePanelRef.feederButton.GetComponent<UISprite>().transform.DOScale(new Vector3(0.97f,0.97f,0.97f),0.5f).SetEase(Ease.OutSine))
					.Join (enhancePanelRef.feederCardsContainer.transform.DOScale(new Vector3(0.97f,0.97f,0.97f),0.5f).SetEase(Ease.OutSine))
					.Append (enhancePanelRef.feederButton.GetComponent<UISprite>().transform.DOScale(new Vector3(1.0f,1.0f,1.0f),0.5f).SetEase(Ease.OutSine))
					.Join (enhancePanelRef.feederCardsContainer.transform.DOScale(new Vector3(1.0f,1.0f,1.0f),0.5f).SetEase(Ease.OutSine))
					.AppendInterval(3.0f);
			puslateSequence.SetLoops(-1);
			puslateSequence.SetRecyclable(true);
			puslateSequence.Play();
			puslateSequence.id = tweenID;
		}
	}
	
	/// <summary>
	/// Pauses every tween DOTween manages, not only those started by this panel.
	/// </summary>
	public void PauseAnimation () {
		DOTween.PauseAll();
	}
	
	/// <summary>
	/// Resumes every paused DOTween tween, including ones this panel did not start.
	/// </summary>
	public void PlayAnimation () {
		DOTween.PlayAll();
	}
	
	/// <summary>
	/// Kills all tweens whose id equals tweenID. The pulses here use the ids
	/// HERO_TO_BE_ENHANCED_ANIMATION, ENHANCE_BUTTON_ANIMATION and ENHANCEMENT_FEEDER_ANIMATION.
	/// </summary>
	public void KillAnimation (string tweenID) {
		DOTween.Kill(tweenID);
	}
}
