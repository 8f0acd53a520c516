/*
 * Gift-sending goal that holds a gift count and a day count.
 */
using UnityEngine;
using System.Collections.Generic;
public class mGoalSendGifts : mGoal 
{
	public int totalGiftsToSend { get { return completionCount; } set { completionCount = value; } }

	public int totaldaysToSendGifts;
 	public mGoalSendGifts(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		// Reads completionCount again directly, replacing the value the base floored, so a stored
		// 0 stays 0 here.
		this.totalGiftsToSend = GenericHelper.GetInt( "completionCount", dic );

		this.totaldaysToSendGifts = GenericHelper.GetInt( "targetValue", dic );
		// Days are floored at 1, so a targetValue of 0 becomes 1.
		this.totaldaysToSendGifts = totaldaysToSendGifts < 1 ? 1 :  totaldaysToSendGifts ;
	}

}
