/// <summary>
/// Goal kinds ("itemType" of a goal item). The codes are not in the game's files; these are plain
/// sequential codes, and the shipped catalogue uses them. Each kind is built as one mGoal subclass
/// (cGoals) and counted by one cGoalsUpdate.Update_GOAL_* method.
/// </summary>
public enum GoalType
{
	None = 0,
	GOAL_CHAMPION_ASSIGNMENT = 1,
	GOAL_ENHANCEMENT = 2,
	GOAL_ENHANCEMENT_PER_FEEDER = 3,
	GOAL_EVOLUTION = 4,
	GOAL_SUMMON = 5,
	GOAL_BATTLE_MASTER_CARD = 6,
	GOAL_GIFTS_WORLD = 7,
	GOAL_GIFTS_ALLIANCE = 8,
	GOAL_GIFTS_SENDBACK = 9,
	GOAL_GUILD_MSG = 10,
	GOAL_RAID = 11,
	GOAL_SPY = 12,
	GOAL_HARVEST = 13,
	GOAL_JOB = 14,
	GOAL_UI_GENERIC = 15,
	GOAL_BUY_MKT = 16,
	GOAL_BUY_MKT_BY_RANGE = 17,
	GOAL_BUY_MKT_BY_TYPE = 18,
	GOAL_EMAIL = 19,
	GOAL_WITHDRAW = 20,
	GOAL_DEPOSIT = 21
}
