/*
 * Screenshot goal that aliases completionCount as totalScreenshotsToSend; the base does the
 * parsing.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalWeChat : mGoal 
{
	public int totalScreenshotsToSend { get { return completionCount; } set { completionCount = value; } }
	
	public mGoalWeChat(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		
	}
}
