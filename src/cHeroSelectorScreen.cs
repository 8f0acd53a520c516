/*
 * Drives a hero picker that serves four flows: champion assignment, choosing a hero to evolve,
 * choosing its evolution feeder, and choosing a hero to enhance. The current flow is remembered in
 * dialogType. Opening fills grade buckets from the player's hero dictionary through a per-flow
 * filter, sorts each bucket, then opens the view and shows the All tab. Each tab rebuilds
 * displayableList from the buckets, and the view reads that list when it draws cards. A pick is
 * routed by dialogType to the enhance panel, the evolve panel or a server champion request. Close
 * resumes that panel's paused animation, then clears state and the view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cHeroSelectorScreen : Singleton<cHeroSelectorScreen>
{
	protected cHeroSelectorScreen()
	{
	}

	/// <summary>
	/// championType is kept for AssignHero and for the view, which enlarges the thumbnail at that
	/// index, so it must be set before Open.
	/// </summary>
	public void OpenForChampionAssignment(int championType)
	{
		this.championType = championType;
		this.dialogType = "HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT";
		this.Open();
	}

	public void OpenForHeroToBeEvolved()
	{
		this.dialogType = "HERO_SELECTOR_FOR_EVOLVE_HERO";
		this.Open();
	}

	/// <summary>
	/// Unlike the other entry points it loads only copies of the evolve panel's PreEvolutionHero,
	/// so that hero must already be chosen.
	/// </summary>
	public void OpenForEvolutionFeeder()
	{
		this.dialogType = "HERO_SELECTOR_FOR_EVOLUTION_FEEDER";
		this.LoadFeederHeroes();
		Singleton<cHeroSelectorScreenView>.Instance.Open();
		this.OpenAllTab();
	}

	public void OpenForHeroToBeEnhanced()
	{
		this.dialogType = "HERO_SELECTOR_FOR_ENHANCE_HERO";
		this.Open();
	}

	/// <summary>
	/// Data must load before the view opens, because the view's Init reads DialogType and its tab
	/// selection reads DisplayableList.
	/// </summary>
	private void Open()
	{
		this.LoadAllHeroes();
		Singleton<cHeroSelectorScreenView>.Instance.Open();
		this.OpenAllTab();
	}

	/// <summary>
	/// dialogType is checked before ClearLocalObjects nulls it; the champion assignment flow
	/// resumes no panel animation.
	/// </summary>
	public void Close()
	{
		if (this.dialogType == "HERO_SELECTOR_FOR_ENHANCE_HERO")
		{
			Singleton<cEnhancePanel>.Instance.StartAgainPausedAnimation();
		}
		else if (this.dialogType == "HERO_SELECTOR_FOR_EVOLVE_HERO" || this.dialogType == "HERO_SELECTOR_FOR_EVOLUTION_FEEDER")
		{
			Singleton<cEvolvePanel>.Instance.StartAgainPausedAnimation();
		}
		this.ClearLocalObjects();
	}

	private void ClearLocalObjects()
	{
		this.allUserHeroesDataStructure = null;
		this.displayableList = null;
		this.championType = 0;
		this.dialogType = null;
		Singleton<cHeroSelectorScreenView>.Instance.Close();
	}

	/// <summary>
	/// Copies every bucket, champions included, into displayableList. The loader shown for more
	/// than 25 heroes is hidden by the view once the last card is built, and tab 0 is the All tab.
	/// </summary>
	public void OpenAllTab()
	{
		if (this.currentTab == cHeroSelectorScreen.CurrentTab.All)
		{
			return;
		}
		if (this.displayableList.Count > 0)
		{
			this.displayableList.Clear();
		}
		using (Dictionary<string, object>.Enumerator enumerator = this.allUserHeroesDataStructure.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, object> pair = enumerator.Current;
				List<mHero> item = pair.Value as List<mHero>;
				this.displayableList.AddRange(item);
			}
		}
		if (this.displayableList.Count > 25)
		{
			Singleton<BRIVAVIKLoader>.Instance.Show();
		}
		Singleton<cHeroSelectorScreenView>.Instance.SelectTab(0);
	}

	/// <summary>
	/// Grade numbers 5 down to 1 double as view tab indexes, so this Legendary tab is tab 5 and
	/// Common is tab 1.
	/// </summary>
	public void OpenLegendaryTab()
	{
		if (this.currentTab == cHeroSelectorScreen.CurrentTab.Legendary)
		{
			return;
		}
		this.GetHeroesByGrade(5);
	}

	public void OpenEpicTab()
	{
		if (this.currentTab == cHeroSelectorScreen.CurrentTab.Epic)
		{
			return;
		}
		this.GetHeroesByGrade(4);
	}

	public void OpenRareTab()
	{
		if (this.currentTab == cHeroSelectorScreen.CurrentTab.Rare)
		{
			return;
		}
		this.GetHeroesByGrade(3);
	}

	public void OpenUncommonTab()
	{
		if (this.currentTab == cHeroSelectorScreen.CurrentTab.Uncommon)
		{
			return;
		}
		this.GetHeroesByGrade(2);
	}

	public void OpenCommonTab()
	{
		if (this.currentTab == cHeroSelectorScreen.CurrentTab.Common)
		{
			return;
		}
		this.GetHeroesByGrade(1);
	}

	/// <summary>
	/// Builds the list in two parts: champions of this grade from bucket "6" first, then
	/// non-champions from the grade's own bucket. Example: grade 3 with one champion and two other
	/// heroes yields the champion, then the two heroes, and tab 3 is selected.
	/// </summary>
	private void GetHeroesByGrade(int grade)
	{
		if (this.displayableList.Count > 0)
		{
			this.displayableList.Clear();
		}
		List<mHero> value = GenericHelper.GetValue<string, object>(this.allUserHeroesDataStructure, 6.ToString()) as List<mHero>;
		using (List<mHero>.Enumerator enumerator = value.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				mHero current = enumerator.Current;
				if (current.Grade == grade)
				{
					this.displayableList.Add(current);
				}
			}
		}
		List<mHero> value2 = GenericHelper.GetValue<string, object>(this.allUserHeroesDataStructure, grade.ToString()) as List<mHero>;
		this.displayableList.AddRange(value2);
		Singleton<cHeroSelectorScreenView>.Instance.SelectTab(grade);
	}

	/// <summary>
	/// Keeps other instances with the pre-evolution hero's HeroID whose Evolution is no higher than
	/// its own; that hero itself is excluded by instance ID. Example: for an evolution-2 hero,
	/// copies at 0, 1 or 2 are admitted but a copy at 3 is not.
	/// </summary>
	private void LoadFeederHeroes()
	{
		this.MakeAllUserHeroDataStructure();
		mHero preEvolutionHero = Singleton<cEvolvePanel>.Instance.PreEvolutionHero;
		using (Dictionary<string, mHero>.Enumerator enumerator = Singleton<cData>.Instance.PlayerData.HeroDictionary.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, mHero> pair = enumerator.Current;
				if (pair.Value.HeroID == preEvolutionHero.HeroID && !pair.Value.HeroInstanceID.Equals(preEvolutionHero.HeroInstanceID) && pair.Value.Evolution <= preEvolutionHero.Evolution)
				{
					this.AddHeroToDataStructure(pair.Value);
				}
			}
		}
		this.SortAllUserHeroDataStructure();
	}

	/// <summary>
	/// Applies the filter for the current dialogType, so dialogType must be set first. Champion
	/// assignment takes every hero, and enhance skips heroes whose Level equals their max level.
	/// </summary>
	private void LoadAllHeroes()
	{
		this.MakeAllUserHeroDataStructure();
		using (Dictionary<string, mHero>.Enumerator enumerator = Singleton<cData>.Instance.PlayerData.HeroDictionary.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, mHero> pair = enumerator.Current;
				if (this.dialogType == "HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT")
				{
					this.AddHeroToDataStructure(pair.Value);
				}
				if (this.dialogType == "HERO_SELECTOR_FOR_ENHANCE_HERO")
				{
					mHero value = pair.Value;
					if (value.Level != value.GetMaxLevel())
					{
						this.AddHeroToDataStructure(pair.Value);
					}
				}
				// A hero qualifies only if it is below evolution 4 and some other instance with
				// the same HeroID is also below 4. The inner scan stops at the first match, so the
				// hero is added once. Every hero is compared with every other, so cost grows with
				// the square of the collection size.
				if (this.dialogType == "HERO_SELECTOR_FOR_EVOLVE_HERO")
				{
					mHero value2 = pair.Value;
					if (value2.Evolution == 4)
					{
						continue;
					}
					using (Dictionary<string, mHero>.Enumerator enumerator2 = Singleton<cData>.Instance.PlayerData.HeroDictionary.GetEnumerator())
					{
						while (enumerator2.MoveNext())
						{
							KeyValuePair<string, mHero> pair2 = enumerator2.Current;
							mHero value3 = pair2.Value;
							if (value3.Evolution == 4)
							{
								continue;
							}
							if (value2.HeroID == value3.HeroID && !value2.HeroInstanceID.Equals(value3.HeroInstanceID))
							{
								this.AddHeroToDataStructure(pair.Value);
								break;
							}
						}
					}
				}
			}
		}
		this.SortAllUserHeroDataStructure();
	}

	/// <summary>
	/// Resets displayableList and builds six buckets keyed by the strings "6" to "1". Bucket "6"
	/// holds champions of any grade, and "1" to "5" hold non-champions by grade.
	/// </summary>
	private void MakeAllUserHeroDataStructure()
	{
		this.displayableList = new List<mHero>();
		if (this.allUserHeroesDataStructure != null && this.allUserHeroesDataStructure.Count > 0)
		{
			this.allUserHeroesDataStructure.Clear();
		}
		this.allUserHeroesDataStructure = new Dictionary<string, object>();
		List<mHero> value = new List<mHero>();
		this.allUserHeroesDataStructure.Add(6.ToString(), value);
		List<mHero> value2 = new List<mHero>();
		this.allUserHeroesDataStructure.Add(5.ToString(), value2);
		List<mHero> value3 = new List<mHero>();
		this.allUserHeroesDataStructure.Add(4.ToString(), value3);
		List<mHero> value4 = new List<mHero>();
		this.allUserHeroesDataStructure.Add(3.ToString(), value4);
		List<mHero> value5 = new List<mHero>();
		this.allUserHeroesDataStructure.Add(2.ToString(), value5);
		List<mHero> value6 = new List<mHero>();
		this.allUserHeroesDataStructure.Add(1.ToString(), value6);
	}

	/// <summary>
	/// Orders each list descending by Attack + Defense: a hero with 120 + 40 = 160 goes before one
	/// with 100 + 50 = 150.
	/// </summary>
	private void GetSortedListOnSumOfTwoValues(List<mHero> list)
	{
		list.Sort((mHero a, mHero b) => (b.Attack + b.Defense).CompareTo(a.Attack + a.Defense));
	}

	private void SortAllUserHeroDataStructure()
	{
		using (Dictionary<string, object>.Enumerator enumerator = this.allUserHeroesDataStructure.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, object> pair = enumerator.Current;
				List<mHero> list = pair.Value as List<mHero>;
				this.GetSortedListOnSumOfTwoValues(list);
			}
		}
	}

	/// <summary>
	/// Champions go to bucket "6" whatever their grade. Others go to the bucket whose key parses to
	/// their Grade; a Grade outside 1 to 5 matches no bucket, so that hero is not added.
	/// </summary>
	private void AddHeroToDataStructure(mHero hero)
	{
		if (hero.IsChampion)
		{
			List<mHero> value = GenericHelper.GetValue<string, object>(this.allUserHeroesDataStructure, 6.ToString()) as List<mHero>;
			value.Add(hero);
		}
		else
		{
			using (Dictionary<string, object>.Enumerator enumerator = this.allUserHeroesDataStructure.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, object> pair = enumerator.Current;
					if (GenericHelper.IntValue(pair.Key) == hero.Grade)
					{
						List<mHero> list = pair.Value as List<mHero>;
						list.Add(hero);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Enhance, evolve and feeder picks close the screen at once. A champion pick stays open until
	/// the server reply calls CloseAndReloadChampions.
	/// </summary>
	public void HeroSelected(mHero hero)
	{
		if (this.dialogType == "HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT")
		{
			this.AssignHero(hero.HeroInstanceID);
		}
		else if (this.dialogType == "HERO_SELECTOR_FOR_ENHANCE_HERO")
		{
			Singleton<cEnhancePanel>.Instance.HeroToBeEnhancedSelected(hero);
			this.Close();
		}
		else if (this.dialogType == "HERO_SELECTOR_FOR_EVOLVE_HERO")
		{
			Singleton<cEvolvePanel>.Instance.HeroToBeEvolvedSelected(hero);
			this.Close();
		}
		else if (this.dialogType == "HERO_SELECTOR_FOR_EVOLUTION_FEEDER")
		{
			Singleton<cEvolvePanel>.Instance.FeederForEvolutionSelected(hero);
			this.Close();
		}
	}

	/// <summary>
	/// Maps championType 0 to 4 to the designation string that the server reply also uses as the
	/// key for that slot. The loader shown here is hidden in the server callback.
	/// </summary>
	private void AssignHero(string heroInstanceID)
	{
		Singleton<BRIVAVIKLoader>.Instance.Show();
		string designation = string.Empty;
		if (this.championType == 0)
		{
			designation = "i2003";
		}
		else if (this.championType == 1)
		{
			designation = "i2001";
		}
		else if (this.championType == 2)
		{
			designation = "i2005";
		}
		else if (this.championType == 3)
		{
			designation = "i2002";
		}
		else if (this.championType == 4)
		{
			designation = "i2004";
		}
		if (Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			Singleton<cAnalytics>.Instance.LogEvent("Tut:10 Tap Select Hero");
		}
		Singleton<cHeroSelectorScreenServer>.Instance.AssignChampion(designation, heroInstanceID);
	}

	/// <summary>
	/// In tutorial mode, a call made after the hero is already marked assigned returns early,
	/// leaving the screen open and the champions not reloaded. The first call records the
	/// assignment before reloading.
	/// </summary>
	public void CloseAndReloadChampions(int assignedChampionType)
	{
		if (Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			if (Singleton<cTutorial>.Instance.IsHeroAssigned())
			{
				return;
			}
			Singleton<cTutorial>.Instance.HeroAssigned();
		}
		Singleton<cChampionsPanel>.Instance.ReloadChampions(assignedChampionType);
		this.Close();
	}

	public void ShowHeroDetailBook(mHero hero)
	{
		Singleton<cHeroBookPanel>.Instance.Open(hero);
	}

	public List<mHero> DisplayableList
	{
		get
		{
			return this.displayableList;
		}
	}

	public int ChampionType
	{
		get
		{
			return this.championType;
		}
	}

	public string DialogType
	{
		get
		{
			return this.dialogType;
		}
	}

	/// <summary>
	/// Buckets keyed by grade string, each value a List&lt;mHero&gt;. Null until a flow opens and
	/// again after Close.
	/// </summary>
	private Dictionary<string, object> allUserHeroesDataStructure;

	/// <summary>
	/// The list the view draws; each tab clears and refills it in place.
	/// </summary>
	private List<mHero> displayableList;

	private int championType;

	private string dialogType;

	/// <summary>
	/// Guards the tab methods against reopening the tab already shown; starts as None.
	/// </summary>
	private cHeroSelectorScreen.CurrentTab currentTab;

	private enum CurrentTab
	{
		None,
		All,
		Legendary,
		Epic,
		Rare,
		Uncommon,
		Common
	}
}
