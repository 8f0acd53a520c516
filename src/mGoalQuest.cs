/*
 * Quest goal that adds the area id read from targetItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalQuest : mGoal
{
	 public int areaToCompleteQuests;

	public mGoalQuest(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		this.areaToCompleteQuests = GenericHelper.GetInt( "targetItem", dic );
	}
}
