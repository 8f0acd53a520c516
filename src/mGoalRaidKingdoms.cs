/*
 * Raid goal that aliases completionCount as totalKingdomsToRaid and leaves parsing to the base.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalRaidKingdoms : mGoal
{
	public int totalKingdomsToRaid { get { return completionCount; } set { completionCount = value; } }
	
	public mGoalRaidKingdoms(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		
	}
	
}
