/*
 * Guild message goal that aliases completionCount as totalMessagesToSend. senderType keeps its Any
 * default because the constructor sets nothing.
 */
using UnityEngine;
using System.Collections.Generic;
public class mGoalGuildMessage : mGoal 
{
	public int totalMessagesToSend { get { return completionCount; } set { completionCount = value; } }
	public AllianceMemberType senderType=AllianceMemberType.Any;

	public mGoalGuildMessage(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		
	}
}
