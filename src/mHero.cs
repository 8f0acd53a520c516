using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One hero owned by the player or an opponent: the server's values for this instance over its
/// catalogue hero (mHeroBase). A catalogue preview, such as a crate's contents, has no instance
/// dictionary and no id: it shows level 0, the first evolution and the catalogue's stats.
///
/// Instance keys: "i57" names the catalogue hero and is read by the callers. The others are not
/// in the first commit. Level "i28" and experience "i34" are the player's keys for the same
/// things, attack "i137" and defence "i138" those of member and leaderboard rows, base defence
/// "i169" the player's. Base attack "i168", evolution "i3161" and mastery "i3162" are chosen here.
/// </summary>
public class mHero
{
	#region Member Variables

	private string heroInstanceID;
	private mHeroBase baseHero;
	private int level;
	private int exp;
	private int attack;
	private int defense;
	private int baseAttack;
	private int baseDefense;
	private int mastery;
	private int evolution;
	private bool isChampion;
	private int championType = (int)ChampionSlot.Any;

	#endregion

	/// <param name="heroData">the instance dictionary, or null for a catalogue preview</param>
	/// <param name="baseHero">the catalogue hero that "i57" names</param>
	/// <param name="heroInstanceID">key of the hero in PlayerData.HeroDictionary; null for heroes that
	/// are only shown</param>
	public mHero(Dictionary<string, object> heroData, mHeroBase baseHero, string heroInstanceID)
	{
		this.heroInstanceID = heroInstanceID;
		this.baseHero = baseHero;

		if (heroData != null)
		{
			level = GenericHelper.GetInt("i28", heroData);
			exp = GenericHelper.GetInt("i34", heroData);
			attack = GenericHelper.GetInt("i137", heroData);
			defense = GenericHelper.GetInt("i138", heroData);
			baseAttack = GenericHelper.GetInt("i168", heroData);
			baseDefense = GenericHelper.GetInt("i169", heroData);
			evolution = GenericHelper.GetInt("i3161", heroData);
			mastery = GenericHelper.GetInt("i3162", heroData);
		}
		else
		{
			// Level 0 tells the hero book and the reward panels to hide the level bar.
			attack = baseHero.BaseAttack;
			defense = baseHero.BaseDefense;
			baseAttack = baseHero.BaseAttack;
			baseDefense = baseHero.BaseDefense;
			evolution = 1;
		}
	}

	/// <summary>
	/// Marks the hero as the champion in a slot, numbered as ChampionSlot.
	/// </summary>
	public void AssignChampion(int slot)
	{
		isChampion = true;
		championType = slot;
	}

	public void RemoveChampion()
	{
		isChampion = false;
		championType = (int)ChampionSlot.Any;
	}

	public int GetMaxLevel()
	{
		return baseHero.GetMaxLevel(evolution);
	}

	/// <summary>
	/// As text, since the screens only print it after "mastery/".
	/// </summary>
	public string GetMasteryCap()
	{
		return baseHero.GetMasteryCap(evolution).ToString();
	}

	/// <summary>
	/// Experience the hero needs at its level: GameData.EnhancementTable maps each level, as text,
	/// to that amount.
	/// </summary>
	public int GetExpCap()
	{
		return GenericHelper.GetInt(level.ToString(), Singleton<cData>.Instance.GameData.EnhancementTable);
	}

	public Texture GetImageNameAccToEvolution()
	{
		return baseHero.GetImage(evolution);
	}

	public Vector2 GetImageOffsetsAccToEvolution()
	{
		return baseHero.GetImageOffsets(evolution);
	}

	public string GetHeroName()
	{
		return baseHero.GetHeroName();
	}

	/// <summary>
	/// The name with a "+" for each evolution past the first, for example "Aria++" at evolution 3,
	/// so that evolved copies of a hero can be told apart on the cards.
	/// </summary>
	public string GetModifiedHeroName()
	{
		return GetHeroName() + new string('+', evolution - 1);
	}

	public string GetHeroDescription()
	{
		return baseHero.GetHeroDescription();
	}

	/// <summary>
	/// Grades 1 to 5, in the order of the hero selector's grade tabs.
	/// </summary>
	public string GetGradeName()
	{
		string[] gradeKeys = {gLocale.KEY_COMMON, gLocale.KEY_UNCOMMON, gLocale.KEY_RARE, gLocale.KEY_EPIC, gLocale.KEY_LEGENDARY};
		return Singleton<cLocale>.Instance.GetString(gradeKeys[Grade - 1]);
	}

	/// <summary>
	/// Orders 1 to 4, as the battle view picks their slash and hit effects.
	/// </summary>
	public string GetOrderName()
	{
		string[] orderKeys = {gLocale.KEY_FIRE, gLocale.KEY_ICE, gLocale.KEY_ARCANE, gLocale.KEY_STRENGTH};
		return Singleton<cLocale>.Instance.GetString(orderKeys[Order - 1]);
	}

	/// <summary>
	/// Name of the slot the hero is champion in; callers ask only when IsChampion is set.
	/// </summary>
	public string GetChampionName()
	{
		string key = null;
		switch ((ChampionSlot)championType)
		{
		case ChampionSlot.LeftGuardian:
			key = gLocale.KEY_LEFT_GUARDIAN;
			break;
		case ChampionSlot.LeftHand:
			key = gLocale.KEY_LEFT_HAND;
			break;
		case ChampionSlot.Leader:
			key = gLocale.KEY_LEADER;
			break;
		case ChampionSlot.RightHand:
			key = gLocale.KEY_RIGHT_HAND;
			break;
		case ChampionSlot.RightGuardian:
			key = gLocale.KEY_RIGHT_GUARDIAN;
			break;
		}
		return Singleton<cLocale>.Instance.GetString(key);
	}

	/// <summary>
	/// Type code of the hero's skill (see HeroSkill).
	/// </summary>
	public int GetHeroSkillType()
	{
		return GenericHelper.GetSkillType(baseHero.SkillID);
	}

	public string GetHeroSkillName()
	{
		return GetHeroSkill().GetSkillName();
	}

	public string GetHeroSkillDescription()
	{
		return GetHeroSkill().GetSkillDescription();
	}

	private mHeroSkill GetHeroSkill()
	{
		return GenericHelper.GetValue<string, mHeroSkill>(Singleton<cData>.Instance.GameData.SkillsDictionary, baseHero.SkillID.ToString());
	}

	#region Properties

	/// <summary>
	/// Key of the hero in PlayerData.HeroDictionary, and the id sent to the server.
	/// </summary>
	public string HeroInstanceID
	{
		get { return heroInstanceID; }
	}

	/// <summary>
	/// Catalogue id; copies of one hero share it.
	/// </summary>
	public int HeroID
	{
		get { return baseHero.HeroID; }
	}

	public int Grade
	{
		get { return baseHero.Grade; }
	}

	public int Order
	{
		get { return baseHero.Order; }
	}

	public int Level
	{
		get { return level; }
	}

	public int Exp
	{
		get { return exp; }
	}

	public int Attack
	{
		get { return attack; }
	}

	public int Defense
	{
		get { return defense; }
	}

	/// <summary>
	/// Stats the hero starts its levels from; evolution raises them.
	/// </summary>
	public int BaseAttack
	{
		get { return baseAttack; }
	}

	public int BaseDefense
	{
		get { return baseDefense; }
	}

	public int Mastery
	{
		get { return mastery; }
	}

	/// <summary>
	/// Evolution stars, 1 to 4.
	/// </summary>
	public int Evolution
	{
		get { return evolution; }
	}

	public bool IsChampion
	{
		get { return isChampion; }
	}

	/// <summary>
	/// Slot as ChampionSlot numbers it, or ChampionSlot.Any when the hero is not a champion.
	/// </summary>
	public int ChampionType
	{
		get { return championType; }
	}

	#endregion
}
