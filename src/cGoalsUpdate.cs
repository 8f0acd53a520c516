using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Counts goal progress when the player does what a goal asks for. Each Update_GOAL_* method
/// advances the player's displayed active goals of its kind (cGoals), as far as each goal's own
/// fields allow; a goal whose count reaches completionCount is completed: it moves to the completed
/// list and its completion panel opens.
/// 
/// The counting is the client's own view of the progress: no request carries it. The server counts
/// the same actions and sends the progress and completed state with the next session's goal data.
/// </summary>
public class cGoalsUpdate : Singleton<cGoalsUpdate>
{
	protected cGoalsUpdate()
	{
	}

	/// <summary>
	/// A hero was made champion in this slot (0 to 4). A goal for any slot counts every assignment.
	/// </summary>
	public void Update_GOAL_CHAMPION_ASSIGNMENT(int championSlot)
	{
		foreach (mGoal goal in GetGoals(GoalType.GOAL_CHAMPION_ASSIGNMENT))
		{
			mGoalChampionAssignment championGoal = goal as mGoalChampionAssignment;
			if (championGoal.slotToAssignChampion == ChampionSlot.Any || (int)championGoal.slotToAssignChampion == championSlot)
			{
				AddProgress(goal, 1);
			}
		}
	}

	/// <summary>
	/// A hero was enhanced to its maximum level, or with a feeder that has the Purity skill. These
	/// complete the max-enhance goals and the Purity-feeder goals (mGoalHeroEnchancement).
	/// </summary>
	public void Update_GOAL_ENHANCEMENT(bool reachedMaxLevel, bool purityFeeder = false)
	{
		foreach (mGoal goal in GetGoals(GoalType.GOAL_ENHANCEMENT))
		{
			mGoalHeroEnchancement enhancementGoal = goal as mGoalHeroEnchancement;
			if ((reachedMaxLevel && enhancementGoal.maxEnhance)
			    || (purityFeeder && enhancementGoal.feederCardRequiredSkill == HeroSkill.Purity))
			{
				SetProgress(goal, goal.completionCount);
			}
		}
	}

	/// <summary>
	/// A hero was enhanced to this level. The level goals (neither max-enhance nor Purity-feeder)
	/// keep the highest level reached.
	/// </summary>
	public void Update_GOAL_ENHANCEMENT(int newLevel)
	{
		foreach (mGoal goal in GetGoals(GoalType.GOAL_ENHANCEMENT))
		{
			mGoalHeroEnchancement enhancementGoal = goal as mGoalHeroEnchancement;
			if (!enhancementGoal.maxEnhance && enhancementGoal.feederCardRequiredSkill != HeroSkill.Purity)
			{
				SetProgress(goal, Mathf.Max(goal.currentCount, newLevel));
			}
		}
	}

	/// <summary>
	/// An enhancement used up this many feeder heroes.
	/// </summary>
	public void Update_GOAL_ENHANCEMENT_PER_FEEDER(int feedersUsed)
	{
		foreach (mGoal goal in GetGoals(GoalType.GOAL_ENHANCEMENT_PER_FEEDER))
		{
			AddProgress(goal, feedersUsed);
		}
	}

	/// <summary>
	/// A hero was evolved to this evolution; the goals keep the highest evolution reached.
	/// </summary>
	public void Update_GOAL_EVOLUTION(int evolution)
	{
		foreach (mGoal goal in GetGoals(GoalType.GOAL_EVOLUTION))
		{
			SetProgress(goal, Mathf.Max(goal.currentCount, evolution));
		}
	}

	/// <summary>
	/// A battle with the player's champion cards was fought to its end.
	/// </summary>
	public void Update_GOAL_BATLE_MASTER_CARD()
	{
		CountOne(GoalType.GOAL_BATTLE_MASTER_CARD);
	}

	public void Update_GOAL_SUMMON()
	{
		CountOne(GoalType.GOAL_SUMMON);
	}

	/// <summary>
	/// Gifts sent from the world chat; giftCount is the player's gift total from the server's
	/// summary, not an increment.
	/// </summary>
	public void Update_GOAL_GIFTS(int giftCount)
	{
		UpdateSendGiftsGoals(GoalType.GOAL_GIFTS_WORLD, giftCount);
	}

	/// <summary>
	/// Gifts sent from the alliance chat; giftCount is a total, as in Update_GOAL_GIFTS.
	/// </summary>
	public void Update_GOAL_GIFTS_ALLIANCE(int giftCount)
	{
		UpdateSendGiftsGoals(GoalType.GOAL_GIFTS_ALLIANCE, giftCount);
	}

	/// <summary>
	/// A gift was sent back from the gift shop.
	/// </summary>
	public void Update_GOAL_GIFTS_SENDBACK()
	{
		CountOne(GoalType.GOAL_GIFTS_SENDBACK);
	}

	/// <summary>
	/// A message to all alliance members was sent. Every sender counts (AllianceMemberType.Any is the
	/// only sender kind).
	/// </summary>
	public void Update_GOAL_GUILD_MSG()
	{
		CountOne(GoalType.GOAL_GUILD_MSG);
	}

	/// <summary>
	/// A raid was won.
	/// </summary>
	public void Update_GOAL_RAID()
	{
		CountOne(GoalType.GOAL_RAID);
	}

	/// <summary>
	/// A kingdom was scouted (the spy screen opened on it).
	/// </summary>
	public void Update_GOAL_SPY()
	{
		CountOne(GoalType.GOAL_SPY);
	}

	/// <summary>
	/// A crop of this catalogue id was harvested. A goal without a crop ("targetItem" not given,
	/// read as -1) counts every crop.
	/// </summary>
	public void Update_GOAL_HARVEST(int cropItemId)
	{
		foreach (mGoal goal in GetGoals(GoalType.GOAL_HARVEST))
		{
			mGoalFarming farmingGoal = goal as mGoalFarming;
			if (farmingGoal.cropToPlant == -1 || farmingGoal.cropToPlant == cropItemId)
			{
				AddProgress(goal, 1);
			}
		}
	}

	/// <summary>
	/// The quests completed in a hub, counted by the goals of that hub; a completed hub completes
	/// them.
	/// </summary>
	public void Update_GOAL_JOB(int hubId, int questsCompleted, bool hubCompleted)
	{
		foreach (mGoal goal in GetGoals(GoalType.GOAL_JOB))
		{
			mGoalQuest questGoal = goal as mGoalQuest;
			if (questGoal.areaToCompleteQuests == hubId)
			{
				int count = Mathf.Max(goal.currentCount, questsCompleted);
				if (hubCompleted)
				{
					count = Mathf.Max(count, goal.completionCount);
				}
				SetProgress(goal, count);
			}
		}
	}

	/// <summary>
	/// A purchase of this kind was made in the store (gems: UIGenericSubType.MagicGems).
	/// </summary>
	public void Update_GOAL_UI_GENERIC(UIGenericSubType subType)
	{
		foreach (mGoal goal in GetGoals(GoalType.GOAL_UI_GENERIC))
		{
			mGoalPurchaseMagicCrystals purchaseGoal = goal as mGoalPurchaseMagicCrystals;
			if (purchaseGoal.subType == (int)subType)
			{
				AddProgress(goal, 1);
			}
		}
	}

	/// <summary>
	/// An item was bought in the market. It counts once per item of the goal's set.
	/// </summary>
	public void Update_GOAL_BUY_MKT(mIsoObjectExt item)
	{
		foreach (mGoal goal in GetGoals(GoalType.GOAL_BUY_MKT))
		{
			mGoalMarket marketGoal = goal as mGoalMarket;
			if (System.Array.IndexOf(marketGoal.itemSetToBuyFrom, item.ItemID) >= 0 && !marketGoal.itemSetBought.Contains(item.ItemID))
			{
				marketGoal.itemSetBought.Add(item.ItemID);
				AddProgress(goal, 1);
			}
		}
	}

	/// <summary>
	/// An item of this reputation was bought. It counts once per item whose reputation lies in the
	/// goal's range and, when the goal names an item type, whose catalogue type is that one. A
	/// bound not given (-1) leaves that side of the range open.
	/// </summary>
	public void Update_GOAL_BUY_MKT_BY_RANGE(int itemId, int reputation)
	{
		foreach (mGoal goal in GetGoals(GoalType.GOAL_BUY_MKT_BY_RANGE))
		{
			mGoalMarketByRange rangeGoal = goal as mGoalMarketByRange;
			if (rangeGoal.itemSetBought.Contains(itemId)
			    || (rangeGoal.minRepOfItemToBuy != -1 && reputation < rangeGoal.minRepOfItemToBuy)
			    || (rangeGoal.maxRepOfItemToBuy != -1 && reputation > rangeGoal.maxRepOfItemToBuy))
			{
				continue;
			}

			if (rangeGoal.itemTypeToBuy != -1)
			{
				Dictionary<string, object> itemData = GenericHelper.GetDictionary(itemId.ToString(), Singleton<cData>.Instance.GameData.LiveCatalogDictionary);
				if (GenericHelper.GetInt("itemType", itemData) != rangeGoal.itemTypeToBuy)
				{
					continue;
				}
			}

			rangeGoal.itemSetBought.Add(itemId);
			AddProgress(goal, 1);
		}
	}

	/// <summary>
	/// An item of this catalogue type was bought. It counts once per item.
	/// </summary>
	public void Update_GOAL_BUY_MKT_BY_TYPE(int itemId, int itemType)
	{
		foreach (mGoal goal in GetGoals(GoalType.GOAL_BUY_MKT_BY_TYPE))
		{
			mGoalMarketByType typeGoal = goal as mGoalMarketByType;
			if (typeGoal.itemTypeToBuy == itemType && !typeGoal.itemSetBought.Contains(itemId))
			{
				typeGoal.itemSetBought.Add(itemId);
				AddProgress(goal, 1);
			}
		}
	}

	/// <summary>
	/// The player's email address was verified (kGoal.GSV_GOAL_EMAIL_VERIFIED), which completes the
	/// email goals.
	/// </summary>
	public void Update_GOAL_EMAIL()
	{
		foreach (mGoal goal in GetGoals(GoalType.GOAL_EMAIL))
		{
			SetProgress(goal, goal.completionCount);
		}
	}

	/// <summary>
	/// A withdrawal from the vault; the goals count withdrawals, whatever the amount.
	/// </summary>
	public void Update_GOAL_WITHDRAW(int amount)
	{
		CountOne(GoalType.GOAL_WITHDRAW);
	}

	/// <summary>
	/// A deposit into the vault; the goals count the gold deposited.
	/// </summary>
	public void Update_GOAL_DEPOSIT(int amount)
	{
		foreach (mGoal goal in GetGoals(GoalType.GOAL_DEPOSIT))
		{
			AddProgress(goal, amount);
		}
	}

	/// <summary>
	/// The send-gifts goals keep the highest gift total. Their number of days
	/// (totaldaysToSendGifts) is the server's to count: only a one-day goal is completed here, a
	/// longer one shows its gifts and is completed by the server.
	/// </summary>
	private void UpdateSendGiftsGoals(GoalType type, int giftCount)
	{
		foreach (mGoal goal in GetGoals(type))
		{
			mGoalSendGifts giftsGoal = goal as mGoalSendGifts;
			int count = Mathf.Max(goal.currentCount, giftCount);
			if (giftsGoal.totaldaysToSendGifts > 1)
			{
				goal.currentCount = count;
			}
			else
			{
				SetProgress(goal, count);
			}
		}
	}

	/// <summary>
	/// The displayed active goals of this kind: the goals the player can work on now. A copy, since
	/// completing a goal changes the lists.
	/// </summary>
	/// <summary>
	/// One more of what the goals of this type count.
	/// </summary>
	private void CountOne(GoalType type)
	{
		foreach (mGoal goal in GetGoals(type))
		{
			AddProgress(goal, 1);
		}
	}

	private List<mGoal> GetGoals(GoalType type)
	{
		List<mGoal> goals = new List<mGoal>();
		foreach (mGoal goal in Singleton<cGoals>.Instance.goalsModel.activeGoalsToDisplay)
		{
			if (goal.type == type)
			{
				goals.Add(goal);
			}
		}
		return goals;
	}

	private void AddProgress(mGoal goal, int count)
	{
		SetProgress(goal, goal.currentCount + count);
	}

	private void SetProgress(mGoal goal, int count)
	{
		goal.currentCount = count;
		if (goal.currentCount >= goal.completionCount)
		{
			CompleteGoal(goal);
		}
	}

	/// <summary>
	/// Moves the goal to the completed list, refreshes the displayed list and the HUD badge, and
	/// opens the goal's completion panel.
	/// </summary>
	private void CompleteGoal(mGoal goal)
	{
		goal.isCompleted = true;
		Singleton<cGoals>.Instance.goalsModel.MoveGoalToCompletedList(goal);
		Singleton<cGoals>.Instance.CreateFilteredActiveGoalsListToDisplay();
		Singleton<cHUD>.Instance.UpdateGoalsCountNotification();

		Singleton<cAudio>.Instance.PlaySfxGoalComplete();
		Singleton<cGoalsView>.Instance.OpenGoalCompletionPanel(goal);
	}
}
