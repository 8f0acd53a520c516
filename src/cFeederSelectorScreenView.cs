/*
 * Draws the feeder selector screen for cFeederSelectorScreen and routes card and tab updates back
 * to it. Open creates the prefab under the HUD camera and registers the controller's Close with
 * the view stack. SelectTab rebuilds the scroll content from the controller's DisplayableList:
 * LoadFeeders clears the grid, caches textures, creates one card per hero and assigns
 * LoadHeroDataForScroll as the wrap callback, which fills cards by index. feederCardList collects
 * the filled cards, so SelectAlreadySelectedCards and ResetAllFeederCardSelection can apply or
 * clear selection highlights on them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cFeederSelectorScreenView : Singleton<cFeederSelectorScreenView> {
	
	private rFeederSelectorScreen feederSelectorRef;
    private Dictionary<string, Texture> feederImageDictionary;
    private List<GameObject> feederCardList;
    private GameObject feederSelector;
	
	protected cFeederSelectorScreenView() {
	}
	
	#region Public and Private Methods

	/// <summary>
	/// The view stack is given the controller's Close as its callback, so closing from the stack
	/// also reports the reset state to the enhance panel.
	/// </summary>
	public void Open() {
        feederSelector = Instantiate(Resources.Load("FeederSelectorScreen")) as GameObject;
        Singleton<cViewStack>.Instance.PushView(feederSelector, Singleton<cFeederSelectorScreen>.Instance.Close);
        feederSelector.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        feederSelector.transform.localPosition = Vector3.zero;
        feederSelector.transform.localScale = Vector3.one;

        feederSelectorRef = feederSelector.GetComponent<rFeederSelectorScreen>();
		Init ();	
	}

	public void Init() {
		LocalizeAllLabel ();
        UpdateFeederSelectionView();
	}

    /// <summary>
    /// feederCardList is set to null first and is only rebuilt when heroes exist. With an empty tab
    /// it stays null, and only the "no heroes" image and text are shown.
    /// </summary>
    void LoadFeeders() {
        feederCardList = null;
        ClearGrid();
        if(Singleton<cFeederSelectorScreen>.Instance.DisplayableList.Count > 0) {
            LoadHeroTextures();
            LoadScrollView();
            feederSelectorRef.wrapContent.onInitializeItem = LoadHeroDataForScroll;
            NGUITools.SetActive(feederSelectorRef.noHeroesAvailableImage.gameObject, false);
        } else {
            NGUITools.SetActive(feederSelectorRef.noHeroesAvailableImage.gameObject, true);
            Singleton<cLocale>.Instance.SetLabelString("KEY_NO_HEROES_AVAILABLE", feederSelectorRef.noHeroesAvailableTextLabel);
        }
    }

	public void LocalizeAllLabel () {
		// Tab label indexes 0, 1 and 2 match the index SelectTab receives (grade minus one).
		Singleton<cLocale>.Instance.SetLabelString("KEY_RARE", feederSelectorRef.tabLabelList[2]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_UNCOMMON", feederSelectorRef.tabLabelList[1]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_COMMON", feederSelectorRef.tabLabelList[0]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RESET", feederSelectorRef.resetButtonLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DONE", feederSelectorRef.doneButtonLabel);
		
		feederSelectorRef.enhancementCostLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COST") + ":";
		feederSelectorRef.noOfFeedersLabel.text = Singleton<cLocale>.Instance.GetString("KEY_FEEDER_CARDS") + ":";
		Singleton<cLocale>.Instance.SetLabelString("KEY_CARDS", feederSelectorRef.cardsLabel);
	}

	
	#endregion  

     /// <summary>
     /// Caches one texture per distinct HeroID and evolution pair, such as "12_2". Heroes sharing a
     /// pair reuse the same texture in FillHeroData.
     /// </summary>
     void LoadHeroTextures() {
        feederImageDictionary = new Dictionary<string, Texture>();
        foreach(mHero hero in Singleton<cFeederSelectorScreen>.Instance.DisplayableList) {
             string key = hero.HeroID.ToString () + "_" + hero.Evolution.ToString();
             if (!feederImageDictionary.ContainsKey (key)) {
                feederImageDictionary.Add(key, hero.GetImageNameAccToEvolution());
             }    
        }
    }

    /// <summary>
    /// Called by the wrap content for each card it lays out. Once the last hero index is filled,
    /// the saved selection is drawn onto the cards collected so far.
    /// </summary>
    public void LoadHeroDataForScroll(GameObject heroCell, int wrapIndex, int realIndex) {
        FillHeroData(realIndex, heroCell);
        if(realIndex == Singleton<cFeederSelectorScreen>.Instance.DisplayableList.Count - 1) {
            SelectAlreadySelectedCards();
        }
    }

    /// <summary>
    /// A reused card may still show icons, backgrounds or a stamp from another hero. All of them
    /// are switched off before the ones for this hero are turned on. Grade and order are 1-based
    /// indexes into the icon lists, so grade 3 shows gradeIconList[2].
    /// </summary>
    void FillHeroData(int index, GameObject feederCell) {
        mHero feeder = Singleton<cFeederSelectorScreen>.Instance.DisplayableList[index];
        feederCell.transform.localPosition = new Vector3(feederCell.transform.localPosition.x, -13, feederCell.transform.localPosition.z); ;
        rFeederSelectorScreenCard feederCellRef = feederCell.GetComponent<rFeederSelectorScreenCard>();
        feederCellRef.feeder = feeder;
        feederCellRef.feederNameLabel.text = feeder.GetModifiedHeroName();
        feederCellRef.gradeLabel.text = feeder.GetGradeName();
        feederCellRef.levelLabel.text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ": " + feeder.Level + "/" + feeder.GetMaxLevel().ToString();
        feederCellRef.attackLabel.text = feeder.Attack.ToString();
        feederCellRef.defenseLabel.text = feeder.Defense.ToString();
        feederCellRef.masteryLabel.text = feeder.Mastery.ToString() + "/" + feeder.GetMasteryCap();
        feederCellRef.levelProgressBar.fillAmount = (float)feeder.Level / (float)feeder.GetMaxLevel();
        string key = feeder.HeroID.ToString() + "_" + feeder.Evolution.ToString();
        feederCellRef.feederImage.mainTexture = GenericHelper.GetValue<string, Texture>(feederImageDictionary, key);

        foreach (UISprite icon in feederCellRef.gradeIconList) NGUITools.SetActive(icon.gameObject, false);
        foreach (UISprite icon in feederCellRef.orderIconList) NGUITools.SetActive(icon.gameObject, false);
        foreach (UISprite star in feederCellRef.evolutionStarList) NGUITools.SetActive(star.gameObject, false);
        NGUITools.SetActive(feederCellRef.championLowerBackground.gameObject, false);
        NGUITools.SetActive(feederCellRef.feederLowerBackground.gameObject, false);
        NGUITools.SetActive(feederCellRef.stamp.gameObject, false);
        NGUITools.SetActive(feederCellRef.gradeIconList[feeder.Grade - 1].gameObject, true);
        NGUITools.SetActive(feederCellRef.orderIconList[feeder.Order - 1].gameObject, true);

        LoadEvolutionStars(feederCellRef, feeder);
        if (feeder.IsChampion) {
            NGUITools.SetActive(feederCellRef.championLowerBackground.gameObject, true);
            feederCellRef.championTypeLabel.text = feeder.GetChampionName ();
        } else {
            NGUITools.SetActive(feederCellRef.feederLowerBackground.gameObject, true);
        }
				
		mHero hero = Singleton<cFeederSelectorScreen>.Instance.HeroToBeEnhanced;
		
		// Skill type 25 gets the "KEY_PURE" stamp. Otherwise the "KEY_BONUS" stamp needs the
		// feeder's order to match the target's, and its skill type to be the one paired with that
		// order: 6, 12, 18 or 24 for orders 1 to 4. For example, order 2 with skill type 12
		// qualifies only when the target is also order 2.
		if (feeder.GetHeroSkillType () == 25) {
			NGUITools.SetActive(feederCellRef.stamp.gameObject, true);
			Singleton<cLocale>.Instance.SetLabelString("KEY_PURE", feederCellRef.stampLabel);
		} else if (hero.Order == feeder.Order && 
				((feeder.Order == 1 && feeder.GetHeroSkillType () == 6)
				|| (feeder.Order == 2 && feeder.GetHeroSkillType () == 12)
				|| (feeder.Order == 3 && feeder.GetHeroSkillType () == 18)
				|| (feeder.Order == 4 && feeder.GetHeroSkillType () == 24))) {
			NGUITools.SetActive(feederCellRef.stamp.gameObject, true);
			Singleton<cLocale>.Instance.SetLabelString("KEY_BONUS", feederCellRef.stampLabel);
		} 
        // Every fill appends the card, which is the list the selection methods walk.
        feederCardList.Add(feederCell);
    }

    /// <summary>
    /// Creates one card per displayable hero under the wrap content, and hides the loader after the
    /// last one. The card contents are filled later through the wrap callback.
    /// </summary>
    void LoadScrollView() {
        feederCardList = new List<GameObject>();
        for(int i = 0; i < Singleton<cFeederSelectorScreen>.Instance.DisplayableList.Count; i++) {
            mHero feeder = Singleton<cFeederSelectorScreen>.Instance.DisplayableList[i];
            GameObject feederCell = Instantiate(Resources.Load("FeederSelectorScreenCard")) as GameObject;
            feederCell.transform.parent = feederSelectorRef.wrapContent.transform;
            feederCell.transform.localPosition = Vector3.zero;
            feederCell.transform.localScale = Vector3.one;

            rFeederSelectorScreenCard feederCellRef = feederCell.GetComponent<rFeederSelectorScreenCard>();
            
			if(i == (Singleton<cFeederSelectorScreen>.Instance.DisplayableList.Count - 1)) {
				Singleton<SNSLoader>.Instance.Hide();	
			}	
        }
        feederSelectorRef.scrollView.ResetPosition();
    }

    /// <summary>
    /// Replaces the wrap content with a fresh object, so cards from the previous tab are destroyed
    /// along with it. maxIndex is the last hero index, capped at 4. For example, 3 heroes give 2
    /// and 10 heroes give 4. An empty list gives -1.
    /// </summary>
    void ClearGrid() {
        feederSelectorRef.scrollView.ResetPosition();
        Destroy(feederSelectorRef.wrapContent.gameObject);
        GameObject gUIWrapContent = new GameObject();
        gUIWrapContent.name = "wrapContent";
        gUIWrapContent.AddComponent<UIWrapContent>();
        feederSelectorRef.wrapContent = gUIWrapContent.GetComponent<UIWrapContent>();
        feederSelectorRef.wrapContent.transform.parent = feederSelectorRef.scrollView.transform;
        feederSelectorRef.wrapContent.transform.localPosition = Vector3.zero;
        feederSelectorRef.wrapContent.transform.localScale = Vector3.one;
        feederSelectorRef.wrapContent.minIndex = 0;

        if (Singleton<cFeederSelectorScreen>.Instance.DisplayableList.Count - 1 < 4) {
            feederSelectorRef.wrapContent.maxIndex = Singleton<cFeederSelectorScreen>.Instance.DisplayableList.Count - 1;
        } else {
            feederSelectorRef.wrapContent.maxIndex = 4;
        }

        feederSelectorRef.wrapContent.itemSize = 290;
    }
	
	#region tab functions
	
	/// <summary>
	/// Marks only the tab at tabType as selected, then reloads the cards from the controller's
	/// current DisplayableList, so the controller must fill that list first.
	/// </summary>
	public void SelectTab(int tabType) {
		for(int i = 0; i < feederSelectorRef.tabList.Count; i++) {
			UIButton tab = feederSelectorRef.tabList[i];
			UILabel tabLabel = feederSelectorRef.tabLabelList[i];
			if (i == tabType) {
				UpdateTabImage(tab, tabLabel, true);
			}else {
				UpdateTabImage(tab, tabLabel, false);
			}
		}
        
        LoadFeeders();
	}
	
	public void UpdateTabImage(UIButton button, UILabel buttonLabel ,bool state) {
		if (state) {
			button.normalSprite = "tabselectedState";
			GenericHelper.SetSelectedTabTextColor(buttonLabel);
		}else {
			button.normalSprite = "tabNonSelectedState";
			GenericHelper.SetUnselectedTabTextColor(buttonLabel);
		}
	}
	#endregion
	
	#region misc functions
	/// <summary>
	/// Champions and other heroes use different glow objects. The tick and the isSelected flag are
	/// shared, and ResetAllFeederCardSelection reads that flag.
	/// </summary>
	public void SelectCard(rFeederSelectorScreenCard feederCard, bool shouldSelect)  {
		feederCard.isSelected = shouldSelect;
		if (feederCard.feeder.IsChampion) {
			NGUITools.SetActive(feederCard.championSelectionGlow.gameObject, shouldSelect);
		} else {
			NGUITools.SetActive(feederCard.heroSelectionGlow.gameObject, shouldSelect);
		}
		NGUITools.SetActive(feederCard.selectionTick.gameObject, shouldSelect);
	}
	
	public void UpdateFeederSelectionView() {
		// With no feeders picked, the cost shows 0 and both buttons are disabled. Otherwise the
		// cost comes from the controller's formula and the count is shown out of 10.
		if(Singleton<cFeederSelectorScreen>.Instance.SelectedFeederList.Count < 1) {
			feederSelectorRef.enhancementCostValueLabel.text = "0";
			feederSelectorRef.feederCountLabel.text  = "0/10";
			feederSelectorRef.doneButton.enabled = false;
            feederSelectorRef.resetButton.enabled = false;
		} else {
			feederSelectorRef.enhancementCostValueLabel.text = Singleton<cFeederSelectorScreen>.Instance.GetEnhancementCostValue().ToString();
			feederSelectorRef.feederCountLabel.text  = Singleton<cFeederSelectorScreen>.Instance.SelectedFeederList.Count + "/10";
			feederSelectorRef.doneButton.enabled = true;
            feederSelectorRef.resetButton.enabled = true;
		}
	}

	public void SelectAlreadySelectedCards() {
		if(Singleton<cFeederSelectorScreen>.Instance.SelectedFeederList.Count > 0){
			foreach(GameObject feederCard in feederCardList){
				rFeederSelectorScreenCard feederCellRef = feederCard.GetComponent<rFeederSelectorScreenCard>();
				mHero heroInList = Singleton<cFeederSelectorScreen>.Instance.SelectedFeederList.Find(
					delegate(mHero selectedFeeder){
						return string.Equals(selectedFeeder.HeroInstanceID, feederCellRef.feeder.HeroInstanceID);}
				);
				if (heroInList != null) {
					Singleton<cFeederSelectorScreenView>.Instance.SelectCard(feederCellRef, true);
				}
			}
		}
	}

	/// <summary>
	/// The null check covers tabs where LoadFeeders left feederCardList null. The counters are
	/// refreshed either way.
	/// </summary>
	public void ResetAllFeederCardSelection() {
        if (feederCardList != null) {
            for (int i = 0; i < feederCardList.Count; i++) {
                GameObject feederCard = feederCardList[i];
                rFeederSelectorScreenCard feederCellRef = feederCard.GetComponent<rFeederSelectorScreenCard>();
                if (feederCellRef.isSelected) {
                    Singleton<cFeederSelectorScreenView>.Instance.SelectCard(feederCellRef, false);
                }
            }
        }
		UpdateFeederSelectionView();
	}

    /// <summary>
    /// Turns on the first Evolution stars. Hiding the rest is left to the caller, and the evolution
    /// must not exceed the size of the star list.
    /// </summary>
    void LoadEvolutionStars(rFeederSelectorScreenCard heroCard, mHero hero) {
        for (int i = 0; i < hero.Evolution; i++) {
            NGUITools.SetActive(heroCard.evolutionStarList[i].gameObject, true);
        }
    }
	
	#endregion
	
	#region methods for open and close
	
	/// <summary>
	/// Destroying the prefab root also removes every card under it.
	/// </summary>
	public void Close() {
        feederSelector = null;
		Destroy(feederSelectorRef.gameObject);
		feederSelectorRef = null;
	}
	#endregion
}
