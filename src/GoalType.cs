/// <summary>
/// Goal kinds ("itemType" of a goal item). The codes are not in the game's files; these are plain
/// sequential codes, and the shipped catalogue uses them.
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
	GOAL_GIFTS_ALLIANCE = 8
}
