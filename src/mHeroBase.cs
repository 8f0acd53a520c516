using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A hero as the catalogue describes it (item type 39), kept in GameData.HeroBaseItems under its
/// item id. It is read with the catalogue's item keys, as mIsoObjectExt reads other items. What
/// changes with evolution (portrait, its mask offset, level and mastery caps) is in the list
/// "evolutions", one dictionary per evolution from 1 up.
/// </summary>
public class mHeroBase
{
	#region Member Variables

	private int heroID;
	private string heroName;
	private Dictionary<string, object> multiLingualItemName;
	private string heroDescription;
	private Dictionary<string, object> multiLingualHeroDescription;
	private int baseAttack;
	private int baseDefense;
	private int grade;
	private int order;
	private int skillID;
	private int maxCount;
	private bool isDownloadedImage;
	private List<object> evolutions;

	#endregion

	/// <param name="itemData">the hero's catalogue entry</param>
	/// <param name="itemId">its item id (the key in the catalogue)</param>
	public mHeroBase(Dictionary<string, object> itemData, int itemId)
	{
		heroID = itemId;
		heroName = GenericHelper.GetString("itemName", itemData);
		multiLingualItemName = GenericHelper.GetDictionary("itemNameMultiLingual", itemData);
		heroDescription = GenericHelper.GetString("longDesc", itemData);
		multiLingualHeroDescription = GenericHelper.GetDictionary("longDescMultiLingual", itemData);
		baseAttack = GenericHelper.GetInt("attack", itemData);
		baseDefense = GenericHelper.GetInt("defense", itemData);
		// Grade 1 to 5 is common to legendary, order 1 to 4 is fire, ice, arcane, strength.
		grade = GenericHelper.GetInt("grade", itemData);
		order = GenericHelper.GetInt("order", itemData);
		// Key of the hero's skill in GameData.SkillsDictionary.
		skillID = GenericHelper.GetInt("skillId", itemData);
		maxCount = GenericHelper.GetInt("maxCount", itemData);
		isDownloadedImage = GenericHelper.GetBool("isDownloadedImage", itemData);
		evolutions = GenericHelper.GetList("evolutions", itemData);
	}

	/// <summary>
	/// Localised name.
	/// </summary>
	public string GetHeroName()
	{
		return Singleton<cLocale>.Instance.GetLocalizedDynamicString(multiLingualItemName, heroName);
	}

	/// <summary>
	/// Localised story.
	/// </summary>
	public string GetHeroDescription()
	{
		return Singleton<cLocale>.Instance.GetLocalizedDynamicString(multiLingualHeroDescription, heroDescription);
	}

	/// <summary>
	/// Portrait at the given evolution; without one, the first.
	/// </summary>
	public Texture GetImage(int evolution = 1)
	{
		return Singleton<cCatalog>.Instance.GetHeroImage(GenericHelper.GetDictionary("image", GetEvolution(evolution)), isDownloadedImage);
	}

	/// <summary>
	/// Offset of the portrait inside the card masks at the given evolution, since each evolution's
	/// portrait has its own size.
	/// </summary>
	public Vector2 GetImageOffsets(int evolution)
	{
		Dictionary<string, object> evolutionData = GetEvolution(evolution);
		return new Vector2(GenericHelper.GetFloat("imageOffsetX", evolutionData), GenericHelper.GetFloat("imageOffsetY", evolutionData));
	}

	public int GetMaxLevel(int evolution)
	{
		return GenericHelper.GetInt("maxLevel", GetEvolution(evolution));
	}

	public int GetMasteryCap(int evolution)
	{
		return GenericHelper.GetInt("masteryCap", GetEvolution(evolution));
	}

	private Dictionary<string, object> GetEvolution(int evolution)
	{
		return evolutions[evolution - 1] as Dictionary<string, object>;
	}

	#region Properties

	public int HeroID
	{
		get { return heroID; }
	}

	/// <summary>
	/// Name as the catalogue has it, not localised.
	/// </summary>
	public string HeroName
	{
		get { return heroName; }
	}

	public int BaseAttack
	{
		get { return baseAttack; }
	}

	public int BaseDefense
	{
		get { return baseDefense; }
	}

	public int Grade
	{
		get { return grade; }
	}

	public int Order
	{
		get { return order; }
	}

	public int SkillID
	{
		get { return skillID; }
	}

	/// <summary>
	/// How many of this hero a player may buy.
	/// </summary>
	public int MaxCount
	{
		get { return maxCount; }
	}

	#endregion
}
