/*
 * Purchase goal that stores targetValue in subType; totalPurchasesToMake aliases completionCount
 * as the base parsed it.
 */
using UnityEngine;
using System.Collections.Generic;
public class mGoalPurchaseMagicCrystals : mGoal 
{
	public int subType;
	public int totalPurchasesToMake { get { return completionCount; } set { completionCount = value; } }

	public mGoalPurchaseMagicCrystals(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		//Goal DATA SETTING
		this.subType =GenericHelper.GetInt( "targetValue", dic );
	}
}
