/*
 * Farming goal that adds the crop id from targetItem and aliases completionCount as
 * totalCropsToPlant. Its parameterless constructor skips all parsing.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalFarming :mGoal
{
	public int cropToPlant;
	public int totalCropsToPlant { get { return completionCount; } set { completionCount = value; } }
	
	public mGoalFarming(){}

	public mGoalFarming(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		this.cropToPlant = GenericHelper.GetInt( "targetItem", dic );
	}
}
