/*
 * Enhancement goal whose target level, read from targetValue, replaces completionCount and is
 * floored at 1 again.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalHeroEnchancement : mGoal
{
	public int targetEnhancementLevel {  get { return completionCount; } set { completionCount = value; } }
	public HeroSkill feederCardRequiredSkill = HeroSkill.Any;

	public bool maxEnhance= false;

	public mGoalHeroEnchancement(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		//Goal DATA SETTING
		this.targetEnhancementLevel = GenericHelper.GetInt( "targetValue", dic );
		targetEnhancementLevel = targetEnhancementLevel < 1 ? 1 : targetEnhancementLevel;
		
		// A target of 1, including a targetValue of 0 floored up to 1, requires a Purity feeder
		// skill. Exactly 100 sets maxEnhance.
		if( targetEnhancementLevel == 1 ) 
			feederCardRequiredSkill = HeroSkill.Purity;
		if( targetEnhancementLevel == 100 ){			
			maxEnhance = true;
		}
	}
}
