/*
 * Holds the goal icon tables that cGoalsView looks up when drawing goals: goalIcons maps each
 * category to a sprite name, and heroGoalIcons maps goal types to a sprite name for Hero-category
 * goals. It also holds four string constants with email-stage names.
 */
using UnityEngine;
using System.Collections.Generic;

public class kGoal
{
	public const string GSV_GOAL_EMAIL_NONE		= "0";
	public const string GSV_GOAL_EMAIL_REG		= "1";
	public const string GSV_GOAL_EMAIL_VERIFIED = "2";
	public const string GSV_GOAL_EMAIL_COMPLETED= "3";
	
	public static  readonly Dictionary<GoalCategory, string> goalIcons = new Dictionary<GoalCategory, string>() 
																			{{ GoalCategory.Farming, "FarmingIcon"}, 
																			 {GoalCategory.Quests, "QuestsIcon"}, 
																			 {GoalCategory.Raids, "RaidsIcon"}, 
																			 {GoalCategory.Market, "MarketIcon"}, 
																			 {GoalCategory.Gui, "GuiIcon"}, 
																			 {GoalCategory.Gifts, "GiftsIcon"}, 
																			 {GoalCategory.WarPoints, ""}, 
																			 {GoalCategory.WarRaids, ""}, 
																			 {GoalCategory.Ops, ""} };

	/// <summary>
	/// GOAL_ENHANCEMENT and GOAL_ENHANCEMENT_PER_FEEDER share EnhanceHeroIcon. A Hero goal whose
	/// type is not one of these six keys makes the lookup in cGoalsView throw.
	/// </summary>
	public static  readonly Dictionary<GoalType, string> heroGoalIcons = new Dictionary<GoalType, string>() 
		{{ GoalType.GOAL_CHAMPION_ASSIGNMENT, "AssignHeroIcon"}, 
			{GoalType.GOAL_ENHANCEMENT, "EnhanceHeroIcon"}, 
			{GoalType.GOAL_ENHANCEMENT_PER_FEEDER, "EnhanceHeroIcon"}, 
			{GoalType.GOAL_EVOLUTION, "EvolveHeroIcon"}, 
			{GoalType.GOAL_SUMMON, "SummonHeroIcon"}, 
			{GoalType.GOAL_BATTLE_MASTER_CARD, "BattleChampionIcon"} };

}
