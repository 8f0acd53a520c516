/*
 * Summon goal with no fields beyond the base goal.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalSummonHero : mGoal 
{
	public mGoalSummonHero(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{

	}

}
