using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Goal controller. It owns the player's goal lists (goalsModel) and the number of goals the player
/// has not seen yet (the HUD badge), and hands the goal panels to cGoalsView.
/// 
/// The player's goals are the entries of GameData.GoalServerDic: the server lists them by goal id
/// with their progress ("i331") and state ("i332"), which the mGoal constructors read. What each
/// goal is comes from the catalogue entry with the same id in LiveCatalogDictionary, whose
/// "itemType" is the GoalType that picks the mGoal subclass. The lists are built the first time
/// they are asked for, and again when a new session brings a new GoalServerDic.
/// 
/// The ACTIVE_GOALS_DICTIONARY pref (cPlayerPrefs.ActiveGoalsDictionary) holds, for each goal
/// shown as active, whether the player has seen it in the goals panel (goal id to bool). A goal
/// not seen yet counts in countOfNewGoals and gets the "new" tag in the panel.
/// </summary>
public class cGoals : Singleton<cGoals>
{
	private mGoalList goalList;
	private Dictionary<string, Dictionary<string, object>> goalDataOfList;
	private int newGoalsCount;

	protected cGoals()
	{
	}

	/// <summary>
	/// The active, displayed and completed goals. Active goals are sorted by sortOrder, so the
	/// displayed ones are too.
	/// </summary>
	public mGoalList goalsModel
	{
		get
		{
			if (IsGoalDataNew())
			{
				CreateGoals();
			}
			return goalList;
		}
	}

	/// <summary>
	/// The displayed active goals the player has not seen in the goals panel yet. The goals view
	/// sets it to 0 when the panel opens.
	/// </summary>
	public int countOfNewGoals
	{
		get
		{
			if (IsGoalDataNew())
			{
				CreateGoals();
			}
			return newGoalsCount;
		}
		set
		{
			newGoalsCount = value;
		}
	}

	/// <summary>
	/// Picks from the active goals the ones the player can work on now: unlocked at the player's
	/// level and visible. Then recounts the ones the player has not seen, and keeps in the pref
	/// only the seen flags of the goals displayed. Called after a level up, which can unlock goals,
	/// and after a goal is completed.
	/// </summary>
	public void CreateFilteredActiveGoalsListToDisplay()
	{
		if (IsGoalDataNew())
		{
			CreateGoals();
		}
		else
		{
			FilterActiveGoals();
		}
	}

	/// <summary>
	/// Whether the player has a displayed active goal of this kind; the gift request tells the
	/// server which goal area a gift counts for only when there is one.
	/// </summary>
	public bool isGoalAvailable(GoalType type)
	{
		foreach (mGoal goal in goalsModel.activeGoalsToDisplay)
		{
			if (goal.type == type)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Opens the goals panel. The panel shows the "new" tags from the seen flags as they were, and
	/// after that every displayed goal counts as seen.
	/// </summary>
	public void OpenGoalsPanel()
	{
		Singleton<cGoalsView>.Instance.OpenGoalsPanel();

		Dictionary<string, object> seenGoals = new Dictionary<string, object>();
		foreach (mGoal goal in goalsModel.activeGoalsToDisplay)
		{
			seenGoals[goal.itemId.ToString()] = true;
		}
		Singleton<cPlayerPrefs>.Instance.ActiveGoalsDictionary = seenGoals;
	}

	public void OpenGoalInfoPanel(mGoal goal)
	{
		Singleton<cGoalsView>.Instance.OpenGoalInfoPanel(goal);
	}

	public void CloseGoalInfoPanel()
	{
		Singleton<cGoalsView>.Instance.CloseGoalInfoPanel();
	}

	public void CloseGoalCompletionPanel(GameObject panel)
	{
		Singleton<cGoalsView>.Instance.CloseGoalCompletionPanel(panel);
	}

	public void ActiveGoalsTabClicked()
	{
		Singleton<cGoalsView>.Instance.ActiveGoalsTabClicked();
	}

	public void CompletedGoalsTabClicked()
	{
		Singleton<cGoalsView>.Instance.CompletedGoalsTabClicked();
	}

	public void CloseGoalsPanel()
	{
		Singleton<cGoalsView>.Instance.CloseGoalsPanel();
	}

	/// <summary>
	/// True before the first build and when GameData holds another GoalServerDic than the one the
	/// lists were built from (a new session's data).
	/// </summary>
	private bool IsGoalDataNew()
	{
		return goalList == null || goalDataOfList != Singleton<cData>.Instance.GameData.GoalServerDic;
	}

	/// <summary>
	/// Builds one goal for each of the player's goals: completed ones (state "5002") go to
	/// completedGoals, the others to activeGoals, both in sortOrder.
	/// </summary>
	private void CreateGoals()
	{
		goalDataOfList = Singleton<cData>.Instance.GameData.GoalServerDic;

		goalList = new mGoalList();
		goalList.activeGoals = new List<mGoal>();
		goalList.activeGoalsToDisplay = new List<mGoal>();
		goalList.completedGoals = new List<mGoal>();

		foreach (KeyValuePair<string, Dictionary<string, object>> goalEntry in goalDataOfList)
		{
			Dictionary<string, object> goalItem = GenericHelper.GetDictionary(goalEntry.Key, Singleton<cData>.Instance.GameData.LiveCatalogDictionary);

			// A goal the catalogue does not describe cannot be shown, so it is left out.
			if (goalItem == null)
			{
				continue;
			}

			mGoal goal = CreateGoal(goalItem, GenericHelper.IntValue(goalEntry.Key));

			if (goal == null)
			{
				continue;
			}

			if (goal.isCompleted)
			{
				goalList.completedGoals.Add(goal);
			}
			else
			{
				goalList.activeGoals.Add(goal);
			}
		}

		goalList.activeGoals.Sort(delegate(mGoal a, mGoal b) { return a.sortOrder.CompareTo(b.sortOrder); });
		goalList.completedGoals.Sort(delegate(mGoal a, mGoal b) { return a.sortOrder.CompareTo(b.sortOrder); });

		FilterActiveGoals();
	}

	/// <summary>
	/// The goal kind's model: each GoalType is read into its own mGoal subclass. A kind that no
	/// cGoalsUpdate method counts has no entry here and is not built.
	/// </summary>
	private mGoal CreateGoal(Dictionary<string, object> goalItem, int goalId)
	{
		switch ((GoalType)GenericHelper.GetInt("itemType", goalItem))
		{
		case GoalType.GOAL_CHAMPION_ASSIGNMENT:
			return new mGoalChampionAssignment(goalItem, goalId);
		case GoalType.GOAL_ENHANCEMENT:
			return new mGoalHeroEnchancement(goalItem, goalId);
		case GoalType.GOAL_ENHANCEMENT_PER_FEEDER:
			return new mGoalHeroEnchancementPerFeeder(goalItem, goalId);
		case GoalType.GOAL_EVOLUTION:
			return new mGoalHeroEvolution(goalItem, goalId);
		case GoalType.GOAL_SUMMON:
			return new mGoalSummonHero(goalItem, goalId);
		case GoalType.GOAL_BATTLE_MASTER_CARD:
			return new mGoalBattleUseCard(goalItem, goalId);
		case GoalType.GOAL_GIFTS_WORLD:
		case GoalType.GOAL_GIFTS_ALLIANCE:
			return new mGoalSendGifts(goalItem, goalId);
		case GoalType.GOAL_GIFTS_SENDBACK:
			return new mGoalSendGiftsBack(goalItem, goalId);
		case GoalType.GOAL_GUILD_MSG:
			return new mGoalGuildMessage(goalItem, goalId);
		case GoalType.GOAL_RAID:
			return new mGoalRaidKingdoms(goalItem, goalId);
		case GoalType.GOAL_SPY:
			return new mGoalRaidsSpyKingdom(goalItem, goalId);
		case GoalType.GOAL_HARVEST:
			return new mGoalFarming(goalItem, goalId);
		case GoalType.GOAL_JOB:
			return new mGoalQuest(goalItem, goalId);
		case GoalType.GOAL_UI_GENERIC:
			// The one generic UI goal counted is the gem purchase (UIGenericSubType.MagicGems).
			return new mGoalPurchaseMagicCrystals(goalItem, goalId);
		case GoalType.GOAL_BUY_MKT:
			return new mGoalMarket(goalItem, goalId);
		case GoalType.GOAL_BUY_MKT_BY_RANGE:
			return new mGoalMarketByRange(goalItem, goalId);
		case GoalType.GOAL_BUY_MKT_BY_TYPE:
			return new mGoalMarketByType(goalItem, goalId);
		case GoalType.GOAL_EMAIL:
			return new mGoalEmail(goalItem, goalId);
		case GoalType.GOAL_WITHDRAW:
			return new mGoalWithdrawMoney(goalItem, goalId);
		case GoalType.GOAL_DEPOSIT:
			return new mGoalDepositMoney(goalItem, goalId);
		default:
			return null;
		}
	}

	private void FilterActiveGoals()
	{
		int playerLevel = Singleton<cData>.Instance.PlayerData.Level;

		goalList.activeGoalsToDisplay = new List<mGoal>();
		foreach (mGoal goal in goalList.activeGoals)
		{
			if (goal.unlockLevel <= playerLevel && goal.isVisible)
			{
				goalList.activeGoalsToDisplay.Add(goal);
			}
		}

		// A goal missing from the pref is new: it is kept with false until the panel shows it.
		Dictionary<string, object> seenGoals = Singleton<cPlayerPrefs>.Instance.ActiveGoalsDictionary;
		Dictionary<string, object> displayedGoalsSeen = new Dictionary<string, object>();
		newGoalsCount = 0;
		foreach (mGoal goal in goalList.activeGoalsToDisplay)
		{
			bool hasSeen = GenericHelper.GetBool(goal.itemId.ToString(), seenGoals);
			displayedGoalsSeen[goal.itemId.ToString()] = hasSeen;
			if (!hasSeen)
			{
				newGoalsCount++;
			}
		}
		Singleton<cPlayerPrefs>.Instance.ActiveGoalsDictionary = displayedGoalsSeen;
	}
}
