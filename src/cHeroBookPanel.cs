/*
 * Shows a detail panel for one hero on the HUD camera, filled from that hero's data. Open creates
 * the prefab, registers Close with the view stack, and calls Init to fill labels, icons, image,
 * stars and the level bar. Close also restores the tutorial attack arrow while a tutorial battle
 * is active and not yet submitted.
 */
using UnityEngine;

public class cHeroBookPanel : Singleton<cHeroBookPanel> {
	
	private rHeroBookPanel heroBookPanelRef;
	private mHero hero;
	private GameObject heroBook;
	
	protected cHeroBookPanel() {
	}
	
	#region Public Methods
	
	public void Open(mHero heroTapped) {
		// A null hero opens nothing.
		if (heroTapped != null) {
			heroBook = Instantiate(Resources.Load("HeroBookPanel")) as GameObject;
			Singleton<cViewStack>.Instance.PushView(heroBook, Close);
	        heroBook.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
	        heroBook.transform.localPosition = Vector3.zero;
	        heroBook.transform.localScale = Vector3.one;
			heroBookPanelRef = heroBook.GetComponent<rHeroBookPanel>();
			hero = heroTapped;
			Init();	
		}

	}
	#endregion
	
	#region Private Methods
	
	public void Close() {
		
		// Re-enables the attack arrow only in tutorial mode with an active battle that has not
		// been submitted.
		if (Singleton<cTutorial>.Instance.IsTutorialMode () && (Singleton<cBattle>.Instance.isBattleActive && (!Singleton<cTutorial>.Instance.IsBattleSubmitted())))
		{
			Singleton<cTutorial>.Instance.EnableAttackArrow();
		}
		
		// The null check makes a repeated Close skip the destroy step.
		if (heroBookPanelRef != null) {
			heroBook = null;
			Destroy(heroBookPanelRef.gameObject);
			heroBookPanelRef = null;
		}
	}

	public void Init() {
		//localization
		LocalizeAllLabels();
		
		heroBookPanelRef.gradeLabel.text = hero.GetGradeName();
		heroBookPanelRef.heroNameLabel.text = hero.GetModifiedHeroName();
		heroBookPanelRef.attackLabel.text = hero.Attack.ToString();
		heroBookPanelRef.defenseLabel.text = hero.Defense.ToString();
		heroBookPanelRef.skillLabel.text = hero.GetHeroSkillName();
		heroBookPanelRef.orderLabel.text = hero.GetOrderName();
		heroBookPanelRef.skillDescriptionLabel.text = hero.GetHeroSkillDescription();
		heroBookPanelRef.heroDescriptionLabel.text = hero.GetHeroDescription();
		heroBookPanelRef.masteryLabel.text = hero.Mastery.ToString() + "/" + hero.GetMasteryCap();
		// Grade and order are 1-based indexes into the icon lists.
		NGUITools.SetActive(heroBookPanelRef.gradeIconList[hero.Grade - 1].gameObject,true);
		NGUITools.SetActive(heroBookPanelRef.orderIconList[hero.Order - 1].gameObject,true);
		heroBookPanelRef.heroImage.mainTexture = hero.GetImageNameAccToEvolution();
		LoadEvolutionStars();
		// The level bar and label are filled only for a non-zero level, so a level 0 hero leaves
		// them as the prefab sets them.
		if (hero.Level != 0) {
			NGUITools.SetActive(heroBookPanelRef.progressBarPlaceholder.gameObject,true);
			heroBookPanelRef.progressBar.fillAmount = (float) hero.Level / (float) hero.GetMaxLevel();
			heroBookPanelRef.levelLabel.text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ":" + hero.Level.ToString() + "/" + hero.GetMaxLevel().ToString();
		}
	}
	#endregion
	
	#region localisation

	public void LocalizeAllLabels() {
		Singleton<cLocale>.Instance.SetLabelString("KEY_EVOLUTION", heroBookPanelRef.evolutionTextLabel);
		heroBookPanelRef.skillTextLabel.text = Singleton<cLocale>.Instance.GetString("KEY_SKILL") + ":";
		Singleton<cLocale>.Instance.SetLabelString("KEY_HERO_STORY", heroBookPanelRef.storyTextLabel);
	}

	#endregion
	
	#region Load Graphics
	
	private void LoadEvolutionStars() {
		for(int i=0; i < hero.Evolution; i++) {
			NGUITools.SetActive(heroBookPanelRef.evolutionStarList[i].gameObject,true);
		}
	}
	
	#endregion
		
}
