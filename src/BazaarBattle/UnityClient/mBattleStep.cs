/*
 * Records one battle step: which slot fights, the outcome, damage, health, skills and hero stats
 * for both sides, plus each side's buffs in that step.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BazaarBattle.UnityClient
{
	public class mBattleStep
	{
		/// <summary>
		/// Starts with empty buff lists and blank skills so readers need no null checks.
		/// </summary>
		public mBattleStep()
		{
			AttackerBuffsAndDebuffs = new List<mPlayerBuff>();
			DefenderBuffsAndDebuffs = new List<mPlayerBuff>();
			AttackerSkill = new mHeroSkill();
			DefenderSkill = new mHeroSkill();
		}

		#region public member variables

		/// <summary>
		/// Slot index 0 to 4 that cFramesView uses to choose frames: left guard, left hand, leader,
		/// right hand, right guard.
		/// </summary>
		public int 						AttackingSlot {get;set;}
		public bool 					AttackerWon {get;set;}
		public int 						AttackerDamage {get;set;}
		public int 						AttackerFrostShieldDamage {get;set;}
		public int 						DefenderDamage {get;set;}
		public int 						DefenderFrostShieldDamage {get;set;}
		public int 						AttackerHealth {get;set;}
		public int 						DefenderHealth {get;set;}
		public mHeroSkill 				AttackerSkill {get;set;}
		public int						AttackerHeroAttk {get;set;}
		public int						AttackerHeroDef {get;set;}
		public mHeroSkill 				DefenderSkill {get;set;}
		public int 						DefenderHeroAttk {get;set;}
		public int 						DefenderHeroDef {get;set;}
		public List<mPlayerBuff> 			AttackerBuffsAndDebuffs {get;set;}
		public List<mPlayerBuff> 			DefenderBuffsAndDebuffs {get;set;}

		#endregion
	}
}
