/*
 * Shows the reward screen after a quest. Open records the hero or gold amount and the
 * hub-completion flag, builds the panel prefab under the HUD camera and fills either the hero card
 * or the gold bag. AnimateReward then scales the reward in, fades the backgrounds and starts the
 * endless glow spin. The stored fields persist between Open and the button callbacks, so Close and
 * GoToAltar act on the same panel and flag. In tutorial mode Close goes to the altar; otherwise it
 * goes to the hub completion screen or to a level-up check.
 */
using UnityEngine;
using System;
using DG.Tweening;



public class cQuestRewardPanel : Singleton <cQuestRewardPanel>
{
	/// <summary>
	/// Component on the instantiated prefab; every fill and animation step reaches widgets through
	/// it, so Open must set it before any other member runs.
	/// </summary>
	private rQuestRewardPanel questRewardPanelRef = null;

	/// <summary>
	/// Non-null selects the hero card; null selects the gold bag and leaves the hero labels
	/// unlocalized.
	/// </summary>
	private mHero awardedHero = null;
	private int awardedGold = 0;
	
	/// <summary>
	/// When set, hides the altar button and, outside tutorial mode, makes Close show the hub
	/// completion screen instead of the level-up check.
	/// </summary>
	private bool isHubCompleted = false;
	
	GameObject questRewardPanel = null;
	
	private cQuestRewardPanel(){}
	
	public void Open( mHero hero, int gold,bool isHubComplete)
	{
		Singleton<cAudio>.Instance.PlaySfxMissionMastered();
		
		isHubCompleted = isHubComplete;
		
		awardedHero = hero;
		awardedGold = gold;

		questRewardPanel = ( GameObject )GameObject.Instantiate( Resources.Load( "QuestRewardPanel" ) );

		// Registers Close as this view's back handler on the view stack.
		Singleton<cViewStack>.Instance.PushView( questRewardPanel, Close );
		
		// Reparenting keeps the world transform, so local position and scale are reset afterwards
		// to centre the panel at unit scale under the camera.
		questRewardPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		questRewardPanel.transform.localPosition = Vector3.zero;
		questRewardPanel.transform.localScale = Vector3.one;
		
		questRewardPanelRef = questRewardPanel.GetComponent<rQuestRewardPanel>();
		
		// Backgrounds start invisible so AnimateReward can fade them up to full alpha.
		questRewardPanelRef.background1.alpha = 0.0f;
		questRewardPanelRef.background2.alpha = 0.0f;
		questRewardPanelRef.glowBackground.alpha = 0.0f;
		
		if(isHubCompleted)
		{
			NGUITools.SetActive(questRewardPanelRef.goToAltarButton.gameObject, false);
		}
		
		if(awardedHero != null)
		{
			ShowAwardedHeroCard();
		}
		else
		{
			ShowAwardedGoldBag();	
		}
	}
	
	public void Close()
	{
		// In tutorial mode the panel is destroyed inside GoToAltar, which also flips the hub strip
		// back.
		if(Singleton<cTutorial>.Instance.IsTutorialMode() == true)
		{
			GoToAltar();
		}
		else
		{
			if(isHubCompleted == true)
			{
				Singleton<cHubMapPanel>.Instance.ShowHubCompletionScreen();
			}
			else
			{
				Singleton<cLevelUp>.Instance.CheckForLevelUp();
			}
			
			Singleton<cHubHUD>.Instance.FlipBackToOriginalStrip();
			questRewardPanel = null;
			UnityEngine.Object.Destroy( questRewardPanelRef.gameObject );
		}
	}
	
	void ShowAwardedHeroCard()
	{
		Singleton<cAudio>.Instance.PlaySfxQuestGetHero();
		// Starts at zero scale; AnimateReward grows it to full size.
		questRewardPanelRef.awardedHeroContainer.transform.localScale = Vector3.zero;
		NGUITools.SetActive( questRewardPanelRef.awardedHeroContainer.gameObject, true );
		NGUITools.SetActive( questRewardPanelRef.awardedGoldContainer.gameObject, false );
		
		LocalizeAllLabels();
		
		questRewardPanelRef.gradeLabel.text = awardedHero.GetGradeName();
		
		questRewardPanelRef.heroNameLabel.text = awardedHero.GetModifiedHeroName();
		
		questRewardPanelRef.attackLabel.text = awardedHero.Attack.ToString();
		questRewardPanelRef.defenseLabel.text = awardedHero.Defense.ToString();
		
		questRewardPanelRef.skillLabel.text = awardedHero.GetHeroSkillName();
		questRewardPanelRef.orderLabel.text = awardedHero.GetOrderName();
		
		questRewardPanelRef.skillDescriptionLabel.text = awardedHero.GetHeroSkillDescription();
		
		questRewardPanelRef.heroDescriptionLabel.text = awardedHero.GetHeroDescription() ;
		
		questRewardPanelRef.masteryLabel.text = awardedHero.Mastery.ToString() + "/" + awardedHero.GetMasteryCap();
		
		// Grade and Order are treated as 1-based: Grade 3 activates gradeIconList[2], and a value
		// of 0 or one past the list count throws.
		NGUITools.SetActive( questRewardPanelRef.gradeIconList[ awardedHero.Grade - 1 ].gameObject, true );
		
		NGUITools.SetActive( questRewardPanelRef.orderIconList[ awardedHero.Order - 1 ].gameObject, true );
		
		questRewardPanelRef.heroImage.mainTexture = awardedHero.GetImageNameAccToEvolution();
		
		LoadEvolutionStars();
		
		if(awardedHero.Level != 0)	// this check needed to ensure that the hero is not a new that the player acquired from a previous zone
		{
			NGUITools.SetActive( questRewardPanelRef.progressBarPlaceholder.gameObject ,true );
			// Level becomes a fraction of the max. For example, level 5 of max 20 fills 0.25, and
			// the label reads the localized level word followed by ':5/20'.
			questRewardPanelRef.progressBar.fillAmount = (float)awardedHero.Level / (float)awardedHero.GetMaxLevel();
			
			questRewardPanelRef.levelLabel.text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ":" + awardedHero.Level.ToString() + "/" + awardedHero.GetMaxLevel().ToString();
		}
		
		AnimateReward( questRewardPanelRef.awardedHeroContainer );
	}
	
	void ShowAwardedGoldBag()
	{
		Singleton<cAudio>.Instance.PlaySfxQuestCoinBag();
		NGUITools.SetActive( questRewardPanelRef.awardedHeroContainer.gameObject, false );
		NGUITools.SetActive( questRewardPanelRef.awardedGoldContainer.gameObject, true );
		
		questRewardPanelRef.awardedGoldContainer.transform.localScale = Vector3.zero;
		
		questRewardPanelRef.rewardLabel.text = awardedGold.ToString() + " " + Singleton<cLocale>.Instance.GetString("KEY_GOLD");
		
		AnimateReward( questRewardPanelRef.awardedGoldContainer );
	}
	
	
	public void LocalizeAllLabels()
	{
		// Only hero-card labels are localized here; the gold path sets its single label in
		// ShowAwardedGoldBag.
		if(awardedHero != null)
		{
			Singleton<cLocale>.Instance.SetLabelString( "KEY_EVOLUTION", questRewardPanelRef.evolutionTextLabel );
			
			questRewardPanelRef.skillTextLabel.text = Singleton<cLocale>.Instance.GetString("KEY_SKILL") + ":";
			
			Singleton<cLocale>.Instance.SetLabelString( "KEY_HERO_STORY", questRewardPanelRef.storyTextLabel);
			
			Singleton<cLocale>.Instance.SetLabelString( "KEY_GO_TO_ALTAR", questRewardPanelRef.goToAltarButtonLabel );
		}
	}
	
	void LoadEvolutionStars()
	{
		// Lights the first Evolution stars, so Evolution 3 activates entries 0 to 2; a value above
		// the list count throws.
		for( int index = 0; index < awardedHero.Evolution; index++ )
		{
			NGUITools.SetActive( questRewardPanelRef.evolutionStarList[ index ].gameObject, true );
		}
	}
	
	void AnimateReward( UIWidget rewardContainer )
	{
		Sequence s = DOTween.Sequence();

		// Timeline: from 0 to 0.5 s the container scales up with an exponential ease-in. From 0.5
		// to 0.75 s a position punch runs (vibrato 50, elasticity 1), and the Join calls fade all
		// three backgrounds to alpha 1 alongside it. RotateGlow starts at 0.75 s, and the music
		// fade is requested after a further 3 s.
		s.Append( rewardContainer.transform.DOScale( Vector3.one, 0.5f ).SetEase(Ease.InExpo ) ).
		Append( rewardContainer.transform.DOPunchPosition( new Vector3( 15, 15, 0 ), 0.25f, 50, 1 ) ).
		Join( DOTween.ToAlpha( () => questRewardPanelRef.background1.color, x => questRewardPanelRef.background1.color = x, 1f, 0.25f ) ).
		Join( DOTween.ToAlpha( () => questRewardPanelRef.background2.color, x => questRewardPanelRef.background2.color = x, 1f, 0.25f ) ).
		Join( DOTween.ToAlpha( () => questRewardPanelRef.glowBackground.color, x => questRewardPanelRef.glowBackground.color = x, 1f, 0.25f ) ).AppendCallback( RotateGlow ).
		AppendInterval( 3 ).AppendCallback( () => {Singleton<cAudio>.Instance.FadeBgmToVolume( 0.4f, 0.2f ); } );
		s.Play();
	}
	
	void RotateGlow()
	{
		Sequence s = DOTween.Sequence();
		// Adds -360 degrees about local Z over 25 s at constant speed; SetLoops(-1) repeats it
		// with no end.
		s.Append( questRewardPanelRef.glowBackground.transform.DORotate( new Vector3(0, 0, -360), 25, RotateMode.LocalAxisAdd ).SetEase( Ease.Linear ) );
		s.SetLoops( -1 );
		s.Play();
	}
	
	#region Button Callbacks
	
	public void GoToAltar()
	{
		// Restores the HUD strip and stops hub map 2D camera events before the panel is destroyed
		// and the altar opens.
		Singleton<cHubHUD>.Instance.FlipBackToOriginalStrip();
		Singleton<cHubMapPanel>.Instance.Enable2DCameraEventType(false);
		UnityEngine.Object.Destroy( questRewardPanelRef.gameObject );
		
		// Tutorial mode opens the altar through the tutorial controller and also closes the hub
		// HUD.
		if(Singleton<cTutorial>.Instance.IsTutorialMode() == true)
		{
			Singleton<cTutorial>.Instance.OpenAlterOfHeroes( false );
			Singleton<cHubHUD>.Instance.Close();
		}
		else
		{
			Singleton<cAltarMainPanel>.Instance.OpenAltarOfHeroes(false);
		}
	}
	#endregion
}
