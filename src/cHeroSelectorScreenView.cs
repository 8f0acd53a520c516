/*
 * Builds and fills the hero selector's Unity UI from the selector screen's state. Open
 * instantiates the prefab under the HUD camera, registers the screen's Close as its back action
 * and localizes the labels. The screen then calls SelectTab, which highlights one tab and rebuilds
 * the scroll grid. One card is created per listed hero, and the wrap container fills each card
 * through LoadHeroDataForScroll using textures cached per hero and evolution. Close destroys the
 * UI and drops the cached references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cHeroSelectorScreenView : Singleton<cHeroSelectorScreenView>
{
	protected cHeroSelectorScreenView()
	{
	}

	public void Open()
	{
		this.heroSelector = (UnityEngine.Object.Instantiate(Resources.Load("HeroSelectorScreen")) as GameObject);
		// Registers the screen's Close, so closing through the view stack runs the screen's
		// cleanup, which ends by calling this Close.
		Singleton<cViewStack>.Instance.PushView(this.heroSelector, new Action(Singleton<cHeroSelectorScreen>.Instance.Close));
		this.heroSelector.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		this.heroSelector.transform.localPosition = Vector3.zero;
		this.heroSelector.transform.localScale = Vector3.one;
		// Every later method needs heroSelectorRef, so Init runs only after it is set.
		this.heroSelectorRef = this.heroSelector.GetComponent<rHeroSelectorScreen>();
		this.Init();
	}

	public void Init()
	{
		this.LocalizeAllLabel();
		// DialogType must already be set by the screen, or calling Equals on null throws.
		if (Singleton<cHeroSelectorScreen>.Instance.DialogType.Equals("HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT"))
		{
			NGUITools.SetActive(this.heroSelectorRef.championThumbnailHolder.gameObject, true);
			this.ScaleSelectedChampionThumbnail();
		}
		else if (Singleton<cHeroSelectorScreen>.Instance.DialogType.Equals("HERO_SELECTOR_FOR_EVOLUTION_FEEDER"))
		{
			// In the feeder flow every tab is hidden, so the All list shown on open is the only
			// view.
			using (List<UIButton>.Enumerator enumerator = this.heroSelectorRef.tabList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					UIButton uibutton = enumerator.Current;
					NGUITools.SetActive(uibutton.gameObject, false);
				}
			}
		}
	}

	/// <summary>
	/// ClearGrid runs first so the new wrap container's index range matches the list size before
	/// any cards are created under it.
	/// </summary>
	private void LoadHeroes()
	{
		this.ClearGrid();
		if (Singleton<cHeroSelectorScreen>.Instance.DisplayableList.Count > 0)
		{
			this.LoadHeroTextures();
			this.LoadScrollView();
			this.heroSelectorRef.wrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(this.LoadHeroDataForScroll);
			NGUITools.SetActive(this.heroSelectorRef.nonHeroesAvailableImage.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(this.heroSelectorRef.nonHeroesAvailableImage.gameObject, true);
			// The evolve flow gets its own message because its list admits only heroes that have
			// another copy.
			if (Singleton<cHeroSelectorScreen>.Instance.DialogType.Equals("HERO_SELECTOR_FOR_EVOLVE_HERO"))
			{
				Singleton<cLocale>.Instance.SetLabelString("KEY_NO_IDENTICAL_HEROES_AVAILABLE", this.heroSelectorRef.noHeroesAvailableTextLabel);
			}
			else
			{
				Singleton<cLocale>.Instance.SetLabelString("KEY_NO_HEROES_AVAILABLE", this.heroSelectorRef.noHeroesAvailableTextLabel);
			}
		}
	}

	public void LocalizeAllLabel()
	{
		// Tab label indexes follow grade numbers: 0 is All, then 1 Common up to 5 Legendary,
		// matching the index SelectTab receives.
		Singleton<cLocale>.Instance.SetLabelString("KEY_ALL", this.heroSelectorRef.tabLabelList[0]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEGENDARY", this.heroSelectorRef.tabLabelList[5]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_EPIC", this.heroSelectorRef.tabLabelList[4]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RARE", this.heroSelectorRef.tabLabelList[3]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_UNCOMMON", this.heroSelectorRef.tabLabelList[2]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_COMMON", this.heroSelectorRef.tabLabelList[1]);
		if (Singleton<cHeroSelectorScreen>.Instance.DialogType.Equals("HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT"))
		{
			// Thumbnail indexes 0 to 4 follow the slot order used for championType: left guardian,
			// left hand, leader, right hand, right guardian.
			rChampionThumbnail component = this.heroSelectorRef.thumbnailList[0].GetComponent<rChampionThumbnail>();
			Singleton<cLocale>.Instance.SetLabelString("KEY_LEFT_GUARDIAN", component.championName);
			rChampionThumbnail component2 = this.heroSelectorRef.thumbnailList[1].GetComponent<rChampionThumbnail>();
			Singleton<cLocale>.Instance.SetLabelString("KEY_LEFT_HAND", component2.championName);
			rChampionThumbnail component3 = this.heroSelectorRef.thumbnailList[2].GetComponent<rChampionThumbnail>();
			Singleton<cLocale>.Instance.SetLabelString("KEY_LEADER", component3.championName);
			rChampionThumbnail component4 = this.heroSelectorRef.thumbnailList[3].GetComponent<rChampionThumbnail>();
			Singleton<cLocale>.Instance.SetLabelString("KEY_RIGHT_HAND", component4.championName);
			rChampionThumbnail component5 = this.heroSelectorRef.thumbnailList[4].GetComponent<rChampionThumbnail>();
			Singleton<cLocale>.Instance.SetLabelString("KEY_RIGHT_GUARDIAN", component5.championName);
		}
	}

	/// <summary>
	/// Keys combine HeroID and Evolution, so copies at the same evolution share one entry; two
	/// copies of hero 12 at evolution 2 both use "12_2".
	/// </summary>
	private void LoadHeroTextures()
	{
		this.heroImageDictionary = new Dictionary<string, Texture>();
		using (List<mHero>.Enumerator enumerator = Singleton<cHeroSelectorScreen>.Instance.DisplayableList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				mHero mHero = enumerator.Current;
				string key = mHero.HeroID.ToString() + "_" + mHero.Evolution.ToString();
				if (!this.heroImageDictionary.ContainsKey(key))
				{
					this.heroImageDictionary.Add(key, mHero.GetImageNameAccToEvolution());
				}
			}
		}
	}

	/// <summary>
	/// realIndex can run past either end of the list as the wrap container recycles cells; those
	/// cells are left unchanged.
	/// </summary>
	public void LoadHeroDataForScroll(GameObject heroCell, int wrapIndex, int realIndex)
	{
		if (realIndex < Singleton<cHeroSelectorScreen>.Instance.DisplayableList.Count && realIndex > -1)
		{
			this.FillHeroData(realIndex, heroCell);
		}
	}

	private void FillHeroData(int index, GameObject heroCell)
	{
		mHero mHero = Singleton<cHeroSelectorScreen>.Instance.DisplayableList[index];
		// Only y is forced to -13 in the cell's local space; the x and z set by the wrap layout
		// are kept.
		heroCell.transform.localPosition = new Vector3(heroCell.transform.localPosition.x, -13f, heroCell.transform.localPosition.z);
		rHeroSelectorScreenCard component = heroCell.GetComponent<rHeroSelectorScreenCard>();
		component.hero = mHero;
		component.heroNameLabel.text = mHero.GetModifiedHeroName();
		component.gradeLabel.text = mHero.GetGradeName();
		component.levelLabel.text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ": " + mHero.Level + "/" + mHero.GetMaxLevel().ToString();
		component.attackLabel.text = mHero.Attack.ToString();
		component.defenseLabel.text = mHero.Defense.ToString();
		component.masteryLabel.text = mHero.Mastery + "/" + mHero.GetMasteryCap();
		// Example: level 15 with a max of 30 fills the bar to 0.5.
		component.levelProgressBar.fillAmount = (float)mHero.Level / (float)mHero.GetMaxLevel();
		string key = mHero.HeroID.ToString() + "_" + mHero.Evolution.ToString();
		component.heroImage.mainTexture = GenericHelper.GetValue<string, Texture>(this.heroImageDictionary, key);
		// Every icon and both backgrounds are switched off first because recycled cells still show
		// the previous hero's state.
		foreach (var gradeIcon in component.gradeIconList)
		{
			NGUITools.SetActive(gradeIcon.gameObject, false);
		}
		foreach (var orderIcon in component.orderIconList)
		{
			NGUITools.SetActive(orderIcon.gameObject, false);
		}
		foreach (var evolutionStar in component.evolutionStarList)
		{
			NGUITools.SetActive(evolutionStar.gameObject, false);
		}
		NGUITools.SetActive(component.championLowerBackground.gameObject, false);
		NGUITools.SetActive(component.heroLowerBackground.gameObject, false);
		// Grade and Order are 1-based, so grade 3 lights gradeIconList[2].
		NGUITools.SetActive(component.gradeIconList[mHero.Grade - 1].gameObject, true);
		NGUITools.SetActive(component.orderIconList[mHero.Order - 1].gameObject, true);
		this.LoadEvolutionStars(component, mHero);
		if (mHero.IsChampion)
		{
			NGUITools.SetActive(component.championLowerBackground.gameObject, true);
			component.championTypeLabel.text = mHero.GetChampionName();
		}
		else
		{
			NGUITools.SetActive(component.heroLowerBackground.gameObject, true);
		}
	}

	/// <summary>
	/// One card object is created per listed hero, and the loader shown for long lists is hidden
	/// when the last card is created.
	/// </summary>
	private void LoadScrollView()
	{
		for (int i = 0; i < Singleton<cHeroSelectorScreen>.Instance.DisplayableList.Count; i++)
		{
			mHero mHero = Singleton<cHeroSelectorScreen>.Instance.DisplayableList[i];
			GameObject gameObject = UnityEngine.Object.Instantiate(this.CachedHeroCellObject()) as GameObject;
			gameObject.transform.parent = this.heroSelectorRef.wrapContent.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			if (i == Singleton<cHeroSelectorScreen>.Instance.DisplayableList.Count - 1)
			{
				Singleton<BRIVAVIKLoader>.Instance.Hide();
			}
		}
		this.heroSelectorRef.scrollView.ResetPosition();
	}

	/// <summary>
	/// The old container and its cards are destroyed and replaced by a fresh one under the scroll
	/// view. maxIndex is count − 1 capped at 4, so 3 heroes give 2 and 10 heroes give 4. Items are
	/// spaced 290 units apart.
	/// </summary>
	private void ClearGrid()
	{
		this.heroSelectorRef.scrollView.ResetPosition();
		UnityEngine.Object.Destroy(this.heroSelectorRef.wrapContent.gameObject);
		GameObject gameObject = new GameObject();
		gameObject.name = "wrapContent";
		gameObject.AddComponent<UIWrapContent>();
		this.heroSelectorRef.wrapContent = gameObject.GetComponent<UIWrapContent>();
		this.heroSelectorRef.wrapContent.transform.parent = this.heroSelectorRef.scrollView.transform;
		this.heroSelectorRef.wrapContent.transform.localPosition = Vector3.zero;
		this.heroSelectorRef.wrapContent.transform.localScale = Vector3.one;
		this.heroSelectorRef.wrapContent.minIndex = 0;
		if (Singleton<cHeroSelectorScreen>.Instance.DisplayableList.Count - 1 < 4)
		{
			this.heroSelectorRef.wrapContent.maxIndex = Singleton<cHeroSelectorScreen>.Instance.DisplayableList.Count - 1;
		}
		else
		{
			this.heroSelectorRef.wrapContent.maxIndex = 4;
		}
		this.heroSelectorRef.wrapContent.itemSize = 290;
	}

	/// <summary>
	/// In tutorial mode, tab changes are ignored once the hero is assigned; before that, the
	/// tutorial is told a tab was picked. tabType indexes tabList and tabLabelList together.
	/// </summary>
	public void SelectTab(int tabType)
	{
		if (Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			if (Singleton<cTutorial>.Instance.IsHeroAssigned())
			{
				return;
			}
			Singleton<cTutorial>.Instance.HeroAssignTabSelected();
		}
		for (int i = 0; i < this.heroSelectorRef.tabList.Count; i++)
		{
			UIButton button = this.heroSelectorRef.tabList[i];
			UILabel buttonLabel = this.heroSelectorRef.tabLabelList[i];
			if (i == tabType)
			{
				this.UpdateTabImage(button, buttonLabel, true);
			}
			else
			{
				this.UpdateTabImage(button, buttonLabel, false);
			}
		}
		this.LoadHeroes();
	}

	public void UpdateTabImage(UIButton button, UILabel buttonLabel, bool state)
	{
		if (state)
		{
			button.normalSprite = "tabselectedState";
			GenericHelper.SetSelectedTabTextColor(buttonLabel);
		}
		else
		{
			button.normalSprite = "tabNonSelectedState";
			GenericHelper.SetUnselectedTabTextColor(buttonLabel);
		}
	}

	/// <summary>
	/// Lights the first Evolution stars; evolution 3 lights indexes 0 to 2.
	/// </summary>
	private void LoadEvolutionStars(rHeroSelectorScreenCard heroCard, mHero hero)
	{
		for (int i = 0; i < hero.Evolution; i++)
		{
			NGUITools.SetActive(heroCard.evolutionStarList[i].gameObject, true);
		}
	}

	/// <summary>
	/// Enlarges the thumbnail of the slot being assigned to 1.2 and hides its dimming overlay.
	/// </summary>
	private void ScaleSelectedChampionThumbnail()
	{
		this.heroSelectorRef.thumbnailList[Singleton<cHeroSelectorScreen>.Instance.ChampionType].transform.localScale = new Vector3(1.2f, 1.2f);
		rChampionThumbnail component = this.heroSelectorRef.thumbnailList[Singleton<cHeroSelectorScreen>.Instance.ChampionType].GetComponent<rChampionThumbnail>();
		NGUITools.SetActive(component.disablingForeground.gameObject, false);
	}

	/// <summary>
	/// Loads the card prefab at most once per open; Close clears this cache.
	/// </summary>
	public UnityEngine.Object CachedHeroCellObject()
	{
		if (this.heroCellObject == null)
		{
			this.heroCellObject = Resources.Load("HeroSelectorScreenCard");
		}
		return this.heroCellObject;
	}

	/// <summary>
	/// Destroying heroSelectorRef.gameObject removes the instantiated screen, because the reference
	/// was taken from its root.
	/// </summary>
	public void Close()
	{
		this.heroSelector = null;
		UnityEngine.Object.Destroy(this.heroSelectorRef.gameObject);
		this.heroSelectorRef = null;
		this.heroCellObject = null;
		GenericHelper.FreeMemory();
	}

	/// <summary>
	/// Component on the instantiated screen root; null while the screen is closed.
	/// </summary>
	public rHeroSelectorScreen heroSelectorRef;

	private Dictionary<string, Texture> heroImageDictionary;

	private UnityEngine.Object heroCellObject;

	private GameObject heroSelector;
}
