/*
 * Evolution goal that replaces completionCount with the entry's evolution value, with no floor.
 * mGoalBattleUseCard derives from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalHeroEvolution : mGoal 
{
	public int targetEvolutionState{ get { return completionCount; } set { completionCount = value; } }
	
	public mGoalHeroEvolution(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		this.targetEvolutionState = GenericHelper.GetInt( "evolution", dic );
	}

}
