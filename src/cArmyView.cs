/*
 * Shows the attacking and defending armies as tiers of sprite groups sized by army strength, and
 * makes them flicker at random. Open must run first to create the sprite list and keep the level
 * layout. DisplayArmies then switches tiers on and collects their animations, and Tick plays a
 * random collected animation each time it is called. Close drops both references, so Tick or
 * DisplayArmies after Close would hit a null list.
 */
using System.Collections.Generic;
using UnityEngine;

public class cArmyView: Singleton<cArmyView>
{
	List<UISpriteAnimation> armySprites;
	rArmyLevels mRArmyLevels;

	public void Tick()
	{
		// Integer Range excludes its top, so tick is 0, 1 or 2, and a sprite plays on roughly one
		// call in three.
		int tick = UnityEngine.Random.Range(0,3);
		if(tick == 1 && armySprites.Count >0)
		{
			int randInd = UnityEngine.Random.Range(0,armySprites.Count-1);
			armySprites[randInd].enabled = true;
			armySprites[randInd].Play();
		}
	}

	public void Open(rArmyLevels rArmyLevels)
	{
		armySprites = new List<UISpriteAnimation>();
		mRArmyLevels = rArmyLevels;
	}

	public void Close()
	{
		mRArmyLevels = null;
		armySprites = null;

	}

	public void DisplayArmies()
	{
		int size = Singleton<cData>.Instance.PlayerData.ArmyCount;

		int space_factor = 1;

		// Maps a count to how many tiers to show. For example, 75 gives factor 3, so level groups
		// 1 to 3 turn on; zero or negative counts still show tier 1.
		if(size < 10)
		space_factor = 1;
		else if(size< 50)
		space_factor = 2;
		else if(size<100)
		space_factor = 3;
		else if(size<150)
		space_factor = 4;
		else if(size<200)
		space_factor = 5;
		else if(size>=200)
		space_factor = 6;

		if(space_factor>=1)
		AddArrayToList(mRArmyLevels.attackerLevel1);

		if(space_factor>=2)
		AddArrayToList(mRArmyLevels.attackerLevel2);

		if(space_factor>=3)
		AddArrayToList(mRArmyLevels.attackerLevel3);

		if(space_factor>=4)
		AddArrayToList(mRArmyLevels.attackerLevel4);

		if(space_factor>=5)
		AddArrayToList(mRArmyLevels.attackerLevel5);

		if(space_factor>=6)
		AddArrayToList(mRArmyLevels.attackerLevel6);

		// Defender tiers use the defender's i15 entry from the battle data instead of the local
		// player's ArmyCount.
		size = GenericHelper.IntValue(GenericHelper.GetValue<string, System.Object>(Singleton<cBattle>.Instance.battleData.Defender_data, "i15"));
		space_factor = 1;

		if(size < 10)
		space_factor = 1;
		else if(size< 50)
		space_factor = 2;
		else if(size<100)
		space_factor = 3;
		else if(size<150)
		space_factor = 4;
		else if(size<200)
		space_factor = 5;
		else if(size>=200)
		space_factor = 6;


		if(space_factor>=1)
		AddArrayToList(mRArmyLevels.defenderLevel1);

		if(space_factor>=2)
		AddArrayToList(mRArmyLevels.defenderLevel2);

		if(space_factor>=3)
		AddArrayToList(mRArmyLevels.defenderLevel3);

		if(space_factor>=4)
		AddArrayToList(mRArmyLevels.defenderLevel4);

		if(space_factor>=5)
		AddArrayToList(mRArmyLevels.defenderLevel5);

		if(space_factor>=6)
		AddArrayToList(mRArmyLevels.defenderLevel6);
	}

	private void AddArrayToList(GameObject level)
	{
		NGUITools.SetActive(level,true);
		UISpriteAnimation[] sq = level.GetComponentsInChildren<UISpriteAnimation>();

		for (int i =0; i < sq.Length-1; i++)
		{
			armySprites.Add(sq[i]);
		}
	}
}
