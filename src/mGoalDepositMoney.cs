/*
 * Deposit goal that exposes completionCount as totalDepositToMake; the base constructor does all
 * the parsing.
 */
using UnityEngine;
using System.Collections.Generic;
public class mGoalDepositMoney : mGoal 
{
	public int totalDepositToMake { get { return completionCount; } set { completionCount = value; } }

	public mGoalDepositMoney(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		
	}
}
