/*
 * Email goal that holds nothing beyond what the base constructor parses.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalEmail : mGoal 
{
	
	public mGoalEmail(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		
	}
}
