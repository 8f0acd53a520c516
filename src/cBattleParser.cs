/*
 * Turns the server's battle dictionary into an mBattle model used by the battle and army info
 * views. parseBattleDictionary reads in a fixed order: player sub-dictionaries, names, equipment
 * lists, defender card slots, health, attacker slots from local player data, the overall result,
 * each battle step and optional win rewards. Steps go through parseStep, which also reads skills
 * and buffs. Defender slots go through parseCardSlots and parseHero, and each side's equipment
 * through populateEquipmentArray, all writing into the same mBattle.
 */
using UnityEngine;
using BazaarBattle.UnityClient;
using System.Collections.Generic;
using System;
using System.Linq;

public class cBattleParser : Singleton<cBattleParser>
{
	public mBattle parseBattleDictionary(Dictionary<string,object> dictionary)
	{
		mBattle bd = new mBattle();

		bd.BattleUID = GenericHelper.GetString("i3136", dictionary);
		// Tutorial battles take their length from the tutorial battle time in game data instead of
		// the normal one.
		bd.BattleTime = Singleton<cTutorial>.Instance.IsTutorialMode() ? Singleton<cData>.Instance.GameData.TotalTutorialTimeForBattle: Singleton<cData>.Instance.GameData.TotalTimeForBattle;

		// Attacker_data and Defender_data are read before anything below, since names, equipment,
		// slots and health all come from these two sub-dictionaries.
		bd.Attacker_data = GenericHelper.GetDictionary("i170", dictionary);
		bd.Defender_data = GenericHelper.GetDictionary("i171", dictionary);

		
		if(Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			bd.AttackerPlayer.Name = Singleton<cTutorial>.Instance.tutorialPlayerName;
			// The tutorial opponent name is picked from a per-language dictionary keyed by the
			// user's language.
			bd.DefenderPlayer.Name = GenericHelper.GetStringFromDictionary(Singleton<cTutorial>.Instance.opponentLocalizedNameDict,Singleton<cLocale>.Instance.userLanguage);
		}
		else
		{
			bd.AttackerPlayer.Name = GenericHelper.GetString("i31",bd.Attacker_data);
			bd.DefenderPlayer.Name = GenericHelper.GetString("i31", bd.Defender_data);
		}


		populateEquipmentArray(bd,dictionary,true);
		populateEquipmentArray(bd,dictionary,false);

		
		
		#region Populate CardSlot Hero in bd.Defender_Player
		Dictionary<string,object> championsDict = GenericHelper.GetDictionary("i2007",bd.Defender_data);
		Dictionary<string, object> slotDict = GenericHelper.GetDictionary("i2008", bd.Defender_data);
		// Only the defender's slots come from the server; the attacker's are built further down
		// from local player data.
		parseCardSlots(bd.DefenderPlayer,slotDict,championsDict);

		#endregion


		bd.AttackerPlayer.HealthCap = GenericHelper.GetInt("i100", bd.Attacker_data);
		bd.DefenderPlayer.HealthCap = GenericHelper.GetInt("i100", bd.Defender_data);
		// Both sides start the battle at full health, with Hp equal to HealthCap.
		bd.AttackerPlayer.Hp = bd.AttackerPlayer.HealthCap;
		bd.DefenderPlayer.Hp = bd.DefenderPlayer.HealthCap;

		#region Set cardslots given by Service 
		// Attacker slots always reflect the local player's currently equipped heroes, whatever the
		// server data holds.
		bd.AttackerPlayer.LeaderSlot = new mCardSlot(Singleton<cData>.Instance.PlayerData.Leader,false);
		bd.AttackerPlayer.LHandSlot = new mCardSlot(Singleton<cData>.Instance.PlayerData.LeftHand, false);
		bd.AttackerPlayer.LGuardSlot = new mCardSlot(Singleton<cData>.Instance.PlayerData.LeftGuardian, false);
		bd.AttackerPlayer.RHandSlot = new mCardSlot(Singleton<cData>.Instance.PlayerData.RightHand, false);
		bd.AttackerPlayer.RGuardSlot = new mCardSlot(Singleton<cData>.Instance.PlayerData.RightGuardian, false);
		#endregion

		#region Check who won the battle

		Dictionary<string, object> battleData = GenericHelper.GetDictionary("i3126", dictionary);

		string battle_status = GenericHelper.GetString("i3155", battleData);

		// Any status string other than "5002" counts as an attacker loss.
		if(battle_status.Equals("5002"))
		{
			bd.AttackerWon = true;
		}
		else
		{
			bd.AttackerWon = false;
		}

		#endregion

		#region Parse Battle Steps

		Dictionary<string,object> stepListDict = GenericHelper.GetDictionary("i3128", battleData);

		bd.TotalBattleSteps = GenericHelper.GetInt("i3129", battleData);

		// Steps are keyed "_1" to "_N" in the server data and stored under "1" to "N"; with
		// TotalBattleSteps 3 it reads _1, _2 and _3. A missing or empty step is skipped, leaving a
		// gap in the keys.
		for(int i = 1 ; i<= bd.TotalBattleSteps ;i++)
		{
			Dictionary<string,object> stepDict =  GenericHelper.GetDictionary("_" + i , stepListDict);

			mBattleStep step = parseStep(stepDict);
			if(step!=null)
			bd.BattleSteps.Add(i.ToString(),step);
		}
		#endregion

		#region Parse Xp, coins and Battle win

		Dictionary<string,object> win_details = GenericHelper.GetDictionary("i3182", battleData);
		// Reward fields are optional; without i3182 they keep whatever the new mBattle holds.
		if(win_details != null)
		{
			bd.Battle_Win_XP = GenericHelper.GetInt("i34",win_details);
			bd.Battle_Win_Coins = GenericHelper.GetInt("i22",win_details);
			bd.BountyAmount = GenericHelper.GetInt("i158",win_details);
			bd.Battle_Win_WP = GenericHelper.GetInt("i3188",win_details);

			Dictionary<string,object> honorPtsDict = GenericHelper.GetDictionary("i3281",win_details);

			bd.HonourPtsGain = GenericHelper.GetInt("i3283",honorPtsDict);
			bd.HonourPtsLoss = GenericHelper.GetInt("i3284",honorPtsDict);
			bd.HonourPtsLossOnFlee = GenericHelper.GetInt("i3285",honorPtsDict);
		}



		#endregion

		return bd;
	}



	mBattleStep parseStep(Dictionary<string,object> stepDict)
	{
		// Null or empty step data yields null, so the caller can skip it.
		if(stepDict == null || stepDict.Count<1)
		return null;

		mBattleStep step = new mBattleStep();

		string attacking_slot = GenericHelper.GetString("i3110", stepDict);
		string battle_step_status = GenericHelper.GetString("i146", stepDict);


		//for step result, battle_step_status = "5002", attacker wins




		int attacker_damage = GenericHelper.GetInt("i3104", stepDict);
		int defender_damage = GenericHelper.GetInt("i3105", stepDict);

		int attacker_health = GenericHelper.GetInt("i3102", stepDict);
		int defender_health = GenericHelper.GetInt("i3103", stepDict);

		//skill details are in i3117 and i3118 for attacker and defender

		Dictionary<string,object> attackerSkillDict = GenericHelper.GetDictionary("i3117", stepDict);

		Dictionary<string,object> defenderSkillDict = GenericHelper.GetDictionary("i3118", stepDict);

	
	


		//もし攻撃者にもスキルがあるの場合
		if(attackerSkillDict != null && attackerSkillDict.Count >0)
		{
			// A skill is copied from the game data's skill dictionary by ID, then updated with the
			// values sent for this step.
			string attackerSkillID = GenericHelper.GetString("i3100",attackerSkillDict);

			mHeroSkill skill = GenericHelper.GetValue<string,mHeroSkill>(Singleton<cData>.Instance.GameData.SkillsDictionary,attackerSkillID);

			step.AttackerSkill = new mHeroSkill(skill);
			step.AttackerSkill.updateData(attackerSkillDict);
		}

		//もし防御者にもスキルがあるの場合
		if(defenderSkillDict != null && defenderSkillDict.Count >0)
		{
			string defenderSkillID = GenericHelper.GetString("i3100",defenderSkillDict);

			mHeroSkill skill = GenericHelper.GetValue<string,mHeroSkill>(Singleton<cData>.Instance.GameData.SkillsDictionary,defenderSkillID);

			step.DefenderSkill = new mHeroSkill(skill);
			step.DefenderSkill.updateData(defenderSkillDict);
		}

		//skillBuffsDict refers to attacker buffs
		Dictionary<string,object> skillBuffsDict = GenericHelper.GetDictionary("i3112", stepDict);

		// Attacker buffs come in two groups: i3096, marked as carried from the last round, and
		// i3097, new for the next. Both go into the same list, carried ones first.
		if(skillBuffsDict != null && skillBuffsDict.Count >0)
		{

			Dictionary<string,object> skillLastStartDict = GenericHelper.GetDictionary("i3096", skillBuffsDict);

			Dictionary<string,object> skillNextStartDict = GenericHelper.GetDictionary("i3097", skillBuffsDict);

			if(skillLastStartDict != null && skillLastStartDict.Count >0)
			{
				foreach(KeyValuePair<string,object> kvp in skillLastStartDict)
				{

					var playerBuff = new mPlayerBuff((kvp.Value as Dictionary<string,object>));

					// Frost shield damage is taken only from carried buffs applied in this step;
					// if several match, the last one iterated sets the value.
					if(playerBuff.AppliedInCurrentStep && playerBuff.SkillType == (int)HeroSkill.FrostShield)
					{
						step.AttackerFrostShieldDamage = GenericHelper.GetInt("i150",(kvp.Value as Dictionary<string,object>));
					}

					//passed buffs from last round
					step.AttackerBuffsAndDebuffs.Add(playerBuff);
				}
			}

			if(skillNextStartDict != null && skillNextStartDict.Count >0)
			{
				foreach(KeyValuePair<string,object> kvp in skillNextStartDict)
				{
					var playerBuff = new mPlayerBuff((kvp.Value as Dictionary<string,object>));

					//new buffs for next round
					step.AttackerBuffsAndDebuffs.Add(playerBuff);
				}
			}
		}

		//skillBuffsDict2 refers to defender buffs
		Dictionary<string,object> skillBuffsDict2 = GenericHelper.GetDictionary("i3113" , stepDict);

		if(skillBuffsDict2 != null && skillBuffsDict2.Count >0)
		{
			
			Dictionary<string,object> skillLastStartDict = GenericHelper.GetDictionary("i3096", skillBuffsDict2);
			
			Dictionary<string,object> skillNextStartDict = GenericHelper.GetDictionary("i3097", skillBuffsDict2);
			
			if(skillLastStartDict != null && skillLastStartDict.Count >0)
			{
				foreach(KeyValuePair<string,object> kvp in skillLastStartDict)
				{
					var playerBuff = new mPlayerBuff((kvp.Value as Dictionary<string,object>));

					if(playerBuff.AppliedInCurrentStep && playerBuff.SkillType == (int)HeroSkill.FrostShield)
					{
						step.DefenderFrostShieldDamage = GenericHelper.GetInt("i150",(kvp.Value as Dictionary<string,object>));
					}
					
					//passed buffs from last round
					step.DefenderBuffsAndDebuffs.Add(playerBuff);
				}
			}
			
			if(skillNextStartDict != null && skillNextStartDict.Count >0)
			{
				foreach(KeyValuePair<string,object> kvp in skillNextStartDict)
				{
					var playerBuff = new mPlayerBuff((kvp.Value as Dictionary<string,object>));
					
					//new buffs for next round
					step.DefenderBuffsAndDebuffs.Add(playerBuff);
				}
			}
		}

		// The step winner uses the same "5002" status rule as the overall battle.
		step.AttackerWon = battle_step_status.Equals("5002") ?  true :false;
		step.AttackingSlot = getSlotType(attacking_slot);
		step.AttackerDamage = attacker_damage;
		step.DefenderDamage = defender_damage;
		step.AttackerHealth = attacker_health;
		step.DefenderHealth = defender_health;



		return step;
	}


	
	/// <summary>
	/// When either dictionary is present but empty, all five slots become empty slots built with
	/// the true flag; otherwise each slot ID is resolved through parseHero.
	/// </summary>
	void parseCardSlots(mBattlePlayer player, Dictionary<string,object> championsDict, Dictionary<string,object> slotDict)
	{
		if((slotDict != null && slotDict.Count < 1) || ((championsDict != null && championsDict.Count < 1)))
		{
			player.LeaderSlot = new mCardSlot(null, true);
			player.LHandSlot = new mCardSlot(null, true);
			player.LGuardSlot = new mCardSlot(null, true);
			player.RHandSlot = new mCardSlot(null, true);
			player.RGuardSlot = new mCardSlot(null, true);

			return;
		}



		string leaderHeroID = GenericHelper.GetString("i2005",slotDict);

		player.LeaderSlot = parseHero(leaderHeroID,championsDict);

		string leftHandHeroID = GenericHelper.GetString("i2001",slotDict);
		
		player.LHandSlot = parseHero(leftHandHeroID,championsDict);

		string leftGuardHeroID = GenericHelper.GetString("i2003",slotDict);
		
		player.LGuardSlot = parseHero(leftGuardHeroID,championsDict);

		string rightHandHeroID = GenericHelper.GetString("i2002",slotDict);
		
		player.RHandSlot = parseHero(rightHandHeroID,championsDict);

		string rightGuardHeroID = GenericHelper.GetString("i2004",slotDict);
		
		player.RGuardSlot = parseHero(rightGuardHeroID,championsDict);

	}

	mCardSlot parseHero(string heroID, Dictionary<string,object> championsDict)
	{
		Dictionary<string,object> heroDict = null;
		mHero hero = null;

		// A null ID, or a missing or empty hero entry, still returns a slot holding a null hero
		// and the false flag.
		if(heroID != null)
			heroDict = GenericHelper.GetDictionary(heroID, championsDict);

		if(heroDict != null && heroDict.Count >0)
		{
			string baseHeroID =  GenericHelper.GetString("i57",heroDict);

			// The hero is built from its own entry plus the base hero looked up in game data by
			// the entry's i57 ID.
			mHeroBase baseHero = GenericHelper.GetValue<string,mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems,baseHeroID);

			hero = new mHero(heroDict,baseHero, null);
		}

		mCardSlot slot = new mCardSlot(hero, false);

		return slot;
	}



	void populateEquipmentArray(mBattle battleData, Dictionary<string,object> dictionary, bool isAttacker)
	{
		string dictKey = isAttacker ? "i143" : "i144";

		// The side flag picks the key, source sub-dictionary and destination list together, so one
		// body serves both sides.
		Dictionary<string,object> player_dict = isAttacker ? battleData.Attacker_data : battleData.Defender_data;

		Dictionary<string,object> equipDict = GenericHelper.GetDictionary(dictKey, player_dict);

		List<mIsoObjectExt> eqpmntArray =  isAttacker ? battleData.AttackerEquipmentArray : battleData.DefenderEquipmentArray;

		int totalEquipmentinArray = 0;
		// Each entry maps an item ID key to a quantity, e.g. {"101": 3, "205": 2} gives two list
		// items and a total of 5. The list is cleared only when new entries exist; otherwise it is
		// left as is, while the total is still set to 0.
		if(equipDict != null && equipDict.Count >0)
		{
			if(eqpmntArray.Count>0)
			eqpmntArray.Clear();

			foreach(KeyValuePair<string,object> kvp in equipDict)
			{
				string eqpmntItemID = kvp.Key;
				int    eqpmntQuantity =GenericHelper.IntValue(kvp.Value);

				Dictionary<string,object> catalogInfo =  GenericHelper.GetDictionary(eqpmntItemID,Singleton<cData>.Instance.GameData.LiveCatalogDictionary);

				// The item ID string is also parsed to an int for the item, alongside its entry
				// from the live catalog.
				mIsoObjectExt eqpmntInfo = new mIsoObjectExt(catalogInfo, GenericHelper.IntValue(eqpmntItemID));
				eqpmntInfo.OwnedCount = eqpmntQuantity;
				totalEquipmentinArray+= eqpmntQuantity;
				
				eqpmntArray.Add(eqpmntInfo);

				
			}
		}


		if(isAttacker)
		battleData.AttackerTotalEuipmentUsed = totalEquipmentinArray;
		else
		battleData.DefenderTotalEuipmentUsed = totalEquipmentinArray;


		if(eqpmntArray.Count >0)
		{
			// Negating CompareTo sorts descending, e.g. attack values 5, 12, 8 become 12, 8, 5;
			// attacker items are ordered by Attack and defender items by Defense.
			if(isAttacker)
			eqpmntArray.Sort((obj1,obj2)=> -1 * obj1.Attack.CompareTo(obj2.Attack));
			else
			eqpmntArray.Sort((obj1,obj2)=> -1 * obj1.Defense.CompareTo(obj2.Defense));

		}


	}

	private int getSlotType(string slot)
	{
		// Slot values 0 to 4 and 6 pass through unchanged; any other value, including 5, gives -1.
		switch(GenericHelper.IntValue(slot))
		{
		case 2: return 2; 
		case 0: return 0;
		case 1: return 1;
		case 4: return 4;
		case 3: return 3;
		case 6: return 6;
		}
		return -1;

	}
}
