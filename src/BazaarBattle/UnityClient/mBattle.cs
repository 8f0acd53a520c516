/*
 * Holds one battle's result and its steps, keyed by decimal strings, with BattleStepsCounter
 * pointing at the step being shown. CurrentStep looks up the counter as a string key,
 * executeNextStep advances it, and HasMoreTurns tells whether it is still below the step count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BazaarBattle.UnityClient
{

	public class mBattle
	{
		/// <summary>
		/// Creates empty lists, players and step table, so none of them is null before data is
		/// filled in.
		/// </summary>
		public	mBattle()
		{
			AttackerEquipmentArray = new List<mIsoObjectExt>();
			DefenderEquipmentArray = new List<mIsoObjectExt>();
			AttackerPlayer = new mBattlePlayer();
			DefenderPlayer = new mBattlePlayer();
			BattleSteps = new Dictionary<string, mBattleStep>();
		}
		
		// utility methods
		
		public bool HasMoreTurns()
		{
			// Example: with 3 steps, counters 0 to 2 report more turns and 3 does not.
			if(BattleStepsCounter >= BattleSteps.Count)
			{
				return false;
			}
			return true;
		}

		public mBattleStep CurrentStep
		{
			get
			{
				// Turns the counter into a key by string concatenation, so counter 2 looks up "2";
				// steps must be stored under such keys to be found.
				return GenericHelper.GetValue<string,mBattleStep>(BattleSteps, "" + BattleStepsCounter);
			}
		}

		public bool executeNextStep()
		{
			// Advances until the counter equals the step count, then returns false without
			// changing it, so the counter never goes past Count.
			if(BattleStepsCounter < BattleSteps.Count)
			{
				BattleStepsCounter++;
				return true;
			}
			else
			{
				return false;
			}
		}
		
		#region public member variables

		public int 						BattleStepsCounter {get;set;}
		public string 					BattleUID {get;set;}
		public List<mIsoObjectExt> 		AttackerEquipmentArray {get;set;}
		public List<mIsoObjectExt> 		DefenderEquipmentArray {get;set;}
		public mBattlePlayer 			AttackerPlayer {get;set;}
		public mBattlePlayer 			DefenderPlayer {get;set;}
		public Dictionary<string,mBattleStep> BattleSteps {get;set;}
		public Dictionary<string,object> Attacker_data{ get; set; }
		public Dictionary<string,object> Defender_data{ get; set; }
		public int 						AttackerTotalEuipmentUsed {get;set;}
		public int 						DefenderTotalEuipmentUsed {get;set;}
		public int 						TotalBattleSteps {get;set;}
		public bool 					AttackerWon {get;set;}
		public bool 					AttackerFlees {get;set;}
		public int 						BattleTime {get;set;}
		public int 						Battle_Win_XP {get;set;}
		public int 						Battle_Win_Coins {get;set;}
		public int 						BountyAmount {get;set;}
		public int 						HonourPtsGain {get;set;}
		public int 						HonourPtsLoss {get;set;}
		public int 						HonourPtsLossOnFlee {get;set;}
		public int 						Battle_Win_WP {get;set;}
		
		#endregion
	}
}
