/*
 * Scouting goal that aliases completionCount as totalKingdomsToScout and leaves parsing to the
 * base.
 */
using UnityEngine;
using System.Collections.Generic;
public class mGoalRaidsSpyKingdom : mGoal 
{
	public int totalKingdomsToScout { get { return completionCount; } set { completionCount = value; } }

	public mGoalRaidsSpyKingdom(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		
	}
}
