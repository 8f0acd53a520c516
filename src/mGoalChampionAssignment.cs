/*
 * Champion assignment goal that adds the slot to fill, cast from the entry's championType integer
 * after the base constructor runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalChampionAssignment : mGoal 
{

	public ChampionSlot slotToAssignChampion = ChampionSlot.Any;
	public mGoalChampionAssignment(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		
		//Goal DATA SETTING
		this.slotToAssignChampion = (ChampionSlot) GenericHelper.GetInt( "championType", dic );
	}
	
}
