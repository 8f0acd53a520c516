/*
 * Holds one side's battle state: stats, health, the five card slots and buffs. The Hp setter keeps
 * health at zero or above and saves the old value in PreviousHealth, and
 * getAdjustedHealthIncrement hands out a health step that spreads a remainder over the first
 * calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BazaarBattle.UnityClient
{
	public class mBattlePlayer
	{	
		private int hp;

		public mBattlePlayer()
		{
			ResetHPFlagForUI = false;
			InitialHPShield = 0;
			Level = 1;
			AttackScore = 0;
			DefenseScore = 0;
			OpenCoins = 0;
			Def_vaultCoins = 0;
			Def_minRaidLoot = 0;
			Hp = 0;
			Mod_HPShield = 0;
			Buffs = new List<mPlayerBuff>();
			PreviousHealth = 0;
			HealthIncrement = 0;
			RemainingAdjustmentHealth = 0;
			BuffSpritesDic = new Dictionary<string, UnityEngine.GameObject>();
		}
		
		#region public member variables

		public String 			Name {get;set;}
		public int 				Level {get;set;}
		public int  			AttackScore {get;set;}
		public int 				DefenseScore {get;set;}
		public int 				OpenCoins {get;set;}
		public int 				Def_vaultCoins {get;set;}
		public int 				Def_minRaidLoot {get;set;}

		public int 				Hp {
			get
			{
				return hp;
			}
			set{ 
				// health cannot be -ve
				if(value < 0)
				{
					value = 0;
				}
				// Every assignment, even of the same value, overwrites PreviousHealth: with hp 10,
				// setting -5 stores 0 and leaves PreviousHealth at 10.
				PreviousHealth = hp;
				hp = value;
			}
		}
		public int 				HealthCap {get;set;}
		public int 				Mod_HPShield {get;set;}
		public int 				InitialHp{
			get
			{
				return HealthCap;
			}
		}

		public int 				InitialHPShield {get;set;}
		public bool ResetHPFlagForUI{get;set;}

		public mCardSlot  		LeaderSlot {get;set;}
		public mCardSlot  		RHandSlot {get;set;}
		public mCardSlot  		LHandSlot {get;set;}
		public mCardSlot  		LGuardSlot {get;set;}
		public mCardSlot  		RGuardSlot {get;set;}
		public List<mPlayerBuff> 	Buffs {get;set;}
		public int				PreviousHealth {get;set;}
		public int 				HealthIncrement {get;set;}
		public int 				RemainingAdjustmentHealth {get;set;}

		/// <summary>
		/// Uses up one unit of RemainingAdjustmentHealth per call while its sign matches
		/// HealthIncrement: increment 3 with remainder 2 gives 4, 4, then 3; increment -3 with
		/// remainder -2 gives -4, -4, then -3. Call it once per use, since each call changes the
		/// remainder.
		/// </summary>
		public int getAdjustedHealthIncrement()
		{
			if(HealthIncrement > 0 && RemainingAdjustmentHealth > 0)
			{
				RemainingAdjustmentHealth--;
				return HealthIncrement+1;
			}
			else if(HealthIncrement < 0 && RemainingAdjustmentHealth < 0)
			{
				RemainingAdjustmentHealth++;
				return HealthIncrement-1;
			}
			return HealthIncrement;
		}

		public int DeltaHealthAmount {get;set;}
		public Dictionary<string, GameObject> BuffSpritesDic {get;set;}
		
		#endregion
	}
}
