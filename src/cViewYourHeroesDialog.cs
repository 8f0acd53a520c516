/*
 * Builds and shows a scrollable list of the player's heroes. Open instantiates the dialog under
 * the HUD camera and calls LoadAllHeroes. That method buckets heroes by grade, sorts each bucket
 * by attack plus defense, flattens the buckets into displayableList and caches one texture per
 * hero and evolution. The wrap-content scroller then calls LoadHeroDataForScroll to fill each cell
 * from displayableList by its real index. With no heroes, a no-heroes strip is shown instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class cViewYourHeroesDialog : Singleton<cViewYourHeroesDialog>{
	
	private rViewYourHeroesDialog viewYourHeroesDialogRef ;
	/// <summary>
	/// Maps a grade, as a string from "5" down to "1", to its List&lt;mHero&gt;.
	/// </summary>
	private Dictionary<string,object> allUserHeroesDataStructure; //key based 
	/// <summary>
	/// One texture per "HeroID_Evolution" key, shared by heroes with the same ID and evolution.
	/// </summary>
	private Dictionary<string,Texture> heroImageDictionary;
	private List<mHero> displayableList ;

	protected cViewYourHeroesDialog () {}

	public void Open()
	{
		GameObject viewYourHeroesDialog = (GameObject)GameObject.Instantiate(Resources.Load("ViewYourHeroesDialog"));
		// Going back through the view stack closes this dialog.
		Singleton<cViewStack>.Instance.PushView( viewYourHeroesDialog, delegate(){
			Close();
		});

		viewYourHeroesDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		viewYourHeroesDialog.transform.localPosition = Vector3.zero;  
		viewYourHeroesDialog.transform.localScale =  Vector3.one;

		viewYourHeroesDialogRef = viewYourHeroesDialog.GetComponent<rViewYourHeroesDialog>();
		Singleton<cLocale>.Instance.SetLabelString("KEY_HEROES",viewYourHeroesDialogRef.titleLabel);
		
		LoadAllHeroes();
	}

	private void LoadHeroTextures()
	{
		heroImageDictionary = new Dictionary<string,Texture>();
		foreach(mHero hero in displayableList)
		{
			// Example: hero 12 at evolution 2 gives the key "12_2"; a second such hero reuses that
			// entry.
			string key = hero.HeroID.ToString() + "_" + hero.Evolution.ToString();
			if(!heroImageDictionary.ContainsKey(key))
			{
				heroImageDictionary.Add(key,hero.GetImageNameAccToEvolution());
			}
		}
	}

	public void LoadHeroDataForScroll(GameObject heroCell, int wrapIndex, int realIndex)
	{
		mHero hero = displayableList[realIndex];
		// Fixes each recycled cell at y = -19 and keeps the x and z the scroller set.
		heroCell.transform.localPosition = new Vector3(heroCell.transform.localPosition.x, -19f, heroCell.transform.localPosition.z);
		rViewHeroesHeroCell heroCellRef = heroCell.GetComponent<rViewHeroesHeroCell>();
		heroCellRef.heroName.text = hero.GetModifiedHeroName();

		string key = hero.HeroID.ToString() + "_" + hero.Evolution.ToString();
		heroCellRef.heroImage.mainTexture = GenericHelper.GetValue(heroImageDictionary, key);

		heroCellRef.heroAttack.text = hero.Attack.ToString();
		heroCellRef.heroDefense.text = hero.Defense.ToString();

		heroCellRef.gradeLabel.text = hero.GetGradeName();
		
		foreach(var icon in heroCellRef.gradeIconList) NGUITools.SetActive( icon.gameObject, false);
		foreach(var icon in heroCellRef.orderIconList) NGUITools.SetActive( icon.gameObject, false);
		// Grade and order are 1-based, so grade 1 lights index 0; each must lie between 1 and its
		// list's count.
		NGUITools.SetActive( heroCellRef.gradeIconList[hero.Grade-1].gameObject, true);
		NGUITools.SetActive( heroCellRef.orderIconList[hero.Order-1].gameObject, true);

		heroCellRef.hero = hero;

	}

	public void LoadAllHeroes()
	{
		MakeAllUserHeroDataStructure();
		if(Singleton<cData>.Instance.PlayerData.HeroDictionary.Count > 0)
		{
			foreach(KeyValuePair<string,mHero> entry in Singleton<cData>.Instance.PlayerData.HeroDictionary)
			{
				AddHeroToDataStructure(entry.Value);

				// One cell is created per hero under the wrap-content container.
				GameObject heroCell = (GameObject)GameObject.Instantiate(Resources.Load("ViewHeroesHeroCell"));
				heroCell.transform.parent = viewYourHeroesDialogRef.wrapContent.transform;
				heroCell.transform.localPosition = Vector3.zero; 
				heroCell.transform.localScale = Vector3.one;
			}

			viewYourHeroesDialogRef.scrollView.ResetPosition();
			SortAllUserHeroDataStructure();

			// The flat list takes the grade buckets in the dictionary's enumeration order, each
			// bucket already sorted.
			foreach(KeyValuePair<string,object> entry in allUserHeroesDataStructure)
			{
				List<mHero> heroList = entry.Value as List<mHero>;
				displayableList.AddRange(heroList);
			}

			viewYourHeroesDialogRef.wrapContent.minIndex = 0;
			// The index range tops out at 4: 3 heroes give a maxIndex of 2, while 10 heroes give
			// 4.
			if((displayableList.Count -1) < 4)
			{
				viewYourHeroesDialogRef.wrapContent.maxIndex = displayableList.Count - 1;
			}
			else
			{
				viewYourHeroesDialogRef.wrapContent.maxIndex = 4;
			}

			LoadHeroTextures();

			// Set after the textures load so every cell lookup finds its texture.
			viewYourHeroesDialogRef.wrapContent.onInitializeItem = LoadHeroDataForScroll;
		}
		else
		{
			NGUITools.SetActive( viewYourHeroesDialogRef.noHeroesAvailableStrip.gameObject, true);
			
			Singleton<cLocale>.Instance.SetLocalTexture("KEY_IMG_NO_HEROES_AVAILABLE",viewYourHeroesDialogRef.noHeroesAvailableTextTexture, true);

		}
	}

	private void MakeAllUserHeroDataStructure()
	{
		displayableList = new List<mHero>();
		// Rebuilds the five grade buckets from scratch on each load; displayableList is reset as
		// well.
		if(allUserHeroesDataStructure != null && allUserHeroesDataStructure.Count > 0)
		{
			allUserHeroesDataStructure.Clear();
		}
		allUserHeroesDataStructure = new Dictionary<string,object>(); 

		List<mHero> gradeFiveHeroes = new List<mHero>();
		allUserHeroesDataStructure.Add(5.ToString(), gradeFiveHeroes);

		List<mHero> gradeFourHeroes = new List<mHero>();
		allUserHeroesDataStructure.Add(4.ToString(), gradeFourHeroes);

		List<mHero> gradeThreeHeroes = new List<mHero>();
		allUserHeroesDataStructure.Add(3.ToString(), gradeThreeHeroes);

		List<mHero> gradeTwoHeroes = new List<mHero>();
		allUserHeroesDataStructure.Add(2.ToString(), gradeTwoHeroes);

		List<mHero> gradeOneHeroes = new List<mHero>();
		allUserHeroesDataStructure.Add(1.ToString(), gradeOneHeroes);
	}

	private void SortAllUserHeroDataStructure()
	{
		foreach(KeyValuePair<string,object> entry in allUserHeroesDataStructure)
		{
			List<mHero> heroList = entry.Value as List<mHero>;
			GetSortedListOnSumOfTwoValues(heroList);
		}

	}

	private void AddHeroToDataStructure(mHero hero)
	{
		foreach(KeyValuePair<string,object> entry in allUserHeroesDataStructure)
		{
			// A hero whose grade is outside 1 to 5 is added to no bucket.
			if(GenericHelper.IntValue(entry.Key) == hero.Grade)
			{
				List<mHero> heroList = entry.Value as List<mHero>;
				heroList.Add(hero);
				break;
			}
		}			
	}


	private void GetSortedListOnSumOfTwoValues(List<mHero> list)
	{
		// Sorts in place with the highest attack plus defense first, so an 80/90 hero (170) comes
		// before a 100/50 hero (150).
		list.Sort((mHero a, mHero b) => (b.Attack+b.Defense).CompareTo(a.Attack+a.Defense));
		
	}



	public void Close()
	{
		// Destroys the dialog instance created by Open through its component reference.
		GameObject.Destroy(viewYourHeroesDialogRef.gameObject);
	}
}
