/*
 * Return-gift goal that aliases completionCount as totalGiftsToSend, with base parsing only.
 */
using UnityEngine;
using System.Collections.Generic;
public class mGoalSendGiftsBack : mGoal 
{
	public int totalGiftsToSend { get { return completionCount; } set { completionCount = value; } }
	
	public mGoalSendGiftsBack(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		
	}
}
