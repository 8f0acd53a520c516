/// <summary>
/// Goal categories ("categoryCode" of a goal item). The codes are not in the game's files; these
/// follow the order of kGoal.goalIcons, and the shipped catalogue uses them.
/// </summary>
public enum GoalCategory
{
	Farming = 1,
	Quests = 2,
	Raids = 3,
	Market = 4,
	Gui = 5,
	Gifts = 6,
	WarPoints = 7,
	WarRaids = 8,
	Ops = 9,
	Hero = 10
}
