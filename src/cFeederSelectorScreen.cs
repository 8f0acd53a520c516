/*
 * Builds the list of heroes that may be fed into the hero being enhanced, splits it into tabs, and
 * tracks which feeders the player has picked. Open filters the player's heroes into a dictionary
 * of lists keyed by grade, with champions kept in their own list under "6", and sorts each list.
 * GetHeroesByGrade then fills displayableList for the chosen tab, and the view reads that list to
 * build its cards. Selection changes go through FeederSelected. The result is handed back to
 * cEnhancePanel either through FeederSelectionDone or, with a reset flag, through Close.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cFeederSelectorScreen : Singleton<cFeederSelectorScreen> {

    #region Variables
	
	private Dictionary<string,object> allUserHeroesDataStructure;
    private List<mHero> displayableList;
	private mHero heroToBeEnhanced;
	private List<mHero> selectedFeederList;
	private bool isReset = false;
	
	private CurrentTab currentTab;
	
	private enum CurrentTab { None,Common,Uncommon,Rare}
	
	#endregion
	
	protected cFeederSelectorScreen() {
	}
	
	#region Public and private Methods
	
	 /// <summary>
	 /// Order matters here. The heroes must be loaded before the tab is opened, because
	 /// GetHeroesByGrade reads the dictionary and displayableList built here. The selection must be
	 /// copied from the enhance panel before the view opens, because the view's Init shows the
	 /// selected count and cost at once.
	 /// </summary>
	 public void Open(mHero hero) { //Main entry point to load into a screen

		isReset = false;
		heroToBeEnhanced = hero;
		LoadFeederHeroes();
		selectedFeederList = new List<mHero>();
		if (Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count > 0)
			selectedFeederList.AddRange(Singleton<cEnhancePanel>.Instance.EnhancementFeederList);
		Singleton<cFeederSelectorScreenView>.Instance.Open();
		OpenCommonTab();//default opening tab
	}
	
	public void Close () {
		// Tells the enhance panel whether the player cleared the selection during this visit, then
		// destroys the screen.
		Singleton<cEnhancePanel>.Instance.FeedersForEnhancementResetOrClosed(isReset);
		Singleton<cFeederSelectorScreenView>.Instance.Close();
	}
	
	public void OpenRareTab() {
		if (currentTab == CurrentTab.Rare)
			return;
		GetHeroesByGrade(3);
	}
	
	public void OpenUncommonTab() {
		if (currentTab == CurrentTab.Uncommon)
			return;
		GetHeroesByGrade(2);
	}
	
	public void OpenCommonTab() {
		if (currentTab == CurrentTab.Common)
			return;
		GetHeroesByGrade(1);
	}
	
	/// <summary>
	/// Champions of the requested grade come first, then the non-champion heroes of that grade.
	/// Each part stays in its stored sort order. The loader is shown when more than 25 champions
	/// match, and the view hides it after creating the last card. The tab index is grade minus one,
	/// so grade 1 selects tab 0 (Common).
	/// </summary>
	private void GetHeroesByGrade(int grade) {
		if (displayableList.Count > 0)
			displayableList.Clear();
		List<mHero> champions = allUserHeroesDataStructure[6.ToString()] as List<mHero>;
		foreach (mHero hero in champions) {
			if (hero.Grade == grade)
				displayableList.Add(hero);
		}
		if(displayableList.Count > 25)
			Singleton<SNSLoader>.Instance.Show();
        List<mHero> tempList = allUserHeroesDataStructure[grade.ToString()] as List<mHero>;
        displayableList.AddRange(tempList);

        Singleton<cFeederSelectorScreenView>.Instance.SelectTab(grade - 1);
	}
	
	private void LoadFeederHeroes() {
		MakeAllUserHeroDataStructure();

        foreach (KeyValuePair<string, mHero> pair in Singleton<cData>.Instance.PlayerData.HeroDictionary) 
		{
            mHero hero = pair.Value;
			// Skips the target hero itself and any grade 4 or 5 hero. Lower grades always qualify.
			// At the same grade, a lower evolution qualifies, and an equal evolution qualifies
			// only at an equal or lower level. For a target at grade 2, evolution 1, level 10: a
			// grade 1 hero is added, a grade 2, evolution 1, level 12 hero is not, and a level 10
			// one is.
			if (!hero.HeroInstanceID.Equals (heroToBeEnhanced.HeroInstanceID) && hero.Grade != 4 && hero.Grade != 5) 
			{ 
				//not the same hero
				if (hero.Grade < heroToBeEnhanced.Grade) {
					//lower grade
					AddHeroToDataStructure (pair.Value);
				} else if (hero.Grade == heroToBeEnhanced.Grade) {
					//same grade
					if (hero.Evolution < heroToBeEnhanced.Evolution) {
						//lower evolution
						AddHeroToDataStructure (pair.Value);
					} else if (hero.Evolution == heroToBeEnhanced.Evolution) {
						// same evolution
						//heroes in the same grade cannot enhance higher levelled heroes in the same grade
						if (hero.Level <= heroToBeEnhanced.Level) {
							AddHeroToDataStructure (pair.Value);
						}
					}
				}
			}    
		}   
        SortAllUserHeroDataStructure();
	}
	
	/// <summary>
	/// Resets displayableList and recreates the four buckets "6", "3", "2" and "1" as empty lists,
	/// so heroes from an earlier Open do not carry over.
	/// </summary>
	private void MakeAllUserHeroDataStructure() {
        displayableList = new List<mHero>();

        if (allUserHeroesDataStructure != null && allUserHeroesDataStructure.Count > 0)
            allUserHeroesDataStructure.Clear();
        allUserHeroesDataStructure = new Dictionary<string, object>();

        List<mHero> champions = new List<mHero>();
        allUserHeroesDataStructure.Add(6.ToString(), champions);

        List<mHero> rareHeroes = new List<mHero>();
        allUserHeroesDataStructure.Add(3.ToString(), rareHeroes);

        List<mHero> uncommonHeroes = new List<mHero>();
        allUserHeroesDataStructure.Add(2.ToString(), uncommonHeroes);

        List<mHero> commonHeroes = new List<mHero>();
        allUserHeroesDataStructure.Add(1.ToString(), commonHeroes);
	}
	
    /// <summary>
    /// Sorts ascending by Attack plus Defense. A hero with 120 + 80 = 200 comes before one with 150
    /// + 100 = 250. List.Sort is not stable, so heroes with equal sums may come in any order.
    /// </summary>
    void GetSortedListOnSumOfTwoValues(List<mHero> list) {
        list.Sort(delegate(mHero a, mHero b)
        {
            return (a.Attack + 0 + a.Defense + 0).CompareTo(b.Attack + 0 + b.Defense + 0);
        });
    }
	
	private void SortAllUserHeroDataStructure() {
		foreach (KeyValuePair<string,object> pair in allUserHeroesDataStructure) {
			List<mHero> listOfHeroes = pair.Value as List<mHero>;

            GetSortedListOnSumOfTwoValues(listOfHeroes);
		}
	}

    /// <summary>
    /// Champions go only into the "6" bucket, whatever their grade. Other heroes go into the first
    /// bucket whose key, read through GenericHelper.IntValue, equals their grade. A grade with no
    /// bucket is not stored at all.
    /// </summary>
    private void AddHeroToDataStructure(mHero hero) {
        if (hero.IsChampion) {
            List<mHero> champions = allUserHeroesDataStructure[6.ToString()] as List<mHero>;
            champions.Add(hero);
        } else {
            foreach (KeyValuePair<string, object> pair in allUserHeroesDataStructure) {
                if (GenericHelper.IntValue(pair.Key) == hero.Grade) {
                    List<mHero> grade = pair.Value as List<mHero>;
                    grade.Add(hero);
                    break;
                }
            }
        }
	}
	
	#endregion
	
	#region Public Accessors
	
	public List<mHero> DisplayableList{
		get{return displayableList;}
	}
	
	/// <summary>
	/// Toggles a card by matching HeroInstanceID. A selected hero is removed. An unselected one is
	/// added only while fewer than 10 are picked, so at 10 a tap on a new card changes nothing but
	/// the refreshed counters.
	/// </summary>
	public void FeederSelected(rFeederSelectorScreenCard feederCardRef){
		mHero heroToBeRemoved = selectedFeederList.Find(
			delegate(mHero selectedFeeder) {
				return string.Equals(selectedFeeder.HeroInstanceID, feederCardRef.feeder.HeroInstanceID);}
		);
		if (heroToBeRemoved != null) {
			selectedFeederList.Remove(heroToBeRemoved);
			Singleton<cFeederSelectorScreenView>.Instance.SelectCard(feederCardRef, false);
		}else {
			if(selectedFeederList.Count < 10) {
				selectedFeederList.Add(feederCardRef.feeder);
				Singleton<cFeederSelectorScreenView>.Instance.SelectCard(feederCardRef, true);
			}
		}
		Singleton<cFeederSelectorScreenView>.Instance.UpdateFeederSelectionView();
	}
	
	public int GetEnhancementCostValue() {
        // Cost is one setting plus a second setting times the target's level times the number of
        // feeders, rounded up. With values 100 and 5, level 10 and 3 feeders, that gives 100 + 5 ×
        // 10 × 3 = 250.
        return (int)Mathf.Ceil(GenericHelper.GetInt("i3020", Singleton<cData>.Instance.GameData.EnhancementSettings) + (GenericHelper.GetInt("i3021", Singleton<cData>.Instance.GameData.EnhancementSettings) * heroToBeEnhanced.Level * selectedFeederList.Count));
	}
	
	public List<mHero> SelectedFeederList {
		get {return selectedFeederList;}
	}
	
	public void FeederSelectionDone() {
		// Closes only the view, so FeedersForEnhancementResetOrClosed is not called on this path.
		Singleton<cEnhancePanel>.Instance.FeedersForEnhancementSelected(selectedFeederList);
		Singleton<cFeederSelectorScreenView>.Instance.Close();
	}
	
	public void ResetFeederSelection() {
		selectedFeederList.Clear();
		// Sets the flag that Close later passes to the enhance panel.
		isReset = true;
		Singleton<cFeederSelectorScreenView>.Instance.ResetAllFeederCardSelection();
	}
	
	public void ShowHeroDetailBook(mHero hero) {
		Singleton<cHeroBookPanel>.Instance.Open(hero);
	}

    public mHero HeroToBeEnhanced
    {
		get {return heroToBeEnhanced;}
	}
	
	#endregion
}
