/*
 * Card-use goal whose target comes from targetValue. It is written through totalCardsToUse after
 * the mGoalHeroEvolution constructor has already set completionCount from evolution.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalBattleUseCard : mGoalHeroEvolution 
{
	public int totalCardsToUse{ get { return completionCount; } set { completionCount = value; } }
	
	public mGoalBattleUseCard(Dictionary<string, object> dic, int itemId)  : base(dic, itemId)
	{
		//Goal DATA SETTING
		this.totalCardsToUse = GenericHelper.GetInt( "targetValue", dic );
	}
}
