/*
 * Store item goal that adds a subType read from targetValue.
 */
using UnityEngine;
using System.Collections.Generic;
public class mGoalStoreItem : mGoal 
{
	public int subType;
	
	public mGoalStoreItem(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		//Goal DATA SETTING
		this.subType =GenericHelper.GetInt( "targetValue", dic );
	}
}
