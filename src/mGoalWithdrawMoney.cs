/*
 * Withdrawal goal that aliases completionCount as totalWithdrawalsToMake and leaves parsing to the
 * base.
 */
using UnityEngine;
using System.Collections.Generic;
public class mGoalWithdrawMoney : mGoal
{
	public int totalWithdrawalsToMake { get { return completionCount; } set { completionCount = value; } }
	
	public mGoalWithdrawMoney(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		
	}
}
