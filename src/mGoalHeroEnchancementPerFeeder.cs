/*
 * Per-feeder enhancement goal that replaces completionCount with targetValue through
 * requiredFeederCards. The floor of 1 that the base applies is not reapplied.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalHeroEnchancementPerFeeder : mGoal 
{
	public int requiredFeederCards {  get { return completionCount; } set { completionCount = value; } }

	public mGoalHeroEnchancementPerFeeder(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		//Goal DATA SETTING
		this.requiredFeederCards = GenericHelper.GetInt( "targetValue", dic );
	}
}
