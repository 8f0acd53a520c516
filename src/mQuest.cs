using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A quest (job) of a hub. The catalogue gives what it needs (energy, army, attack and defence),
/// what it pays and how many attempts finish it; the server gives the player's progress, which
/// UpdateQuestData applies. The quest is finished when UserAttempts reaches AttemptCount1, after
/// which the server counts a completion and starts the attempts again from 0.
/// </summary>
public class mQuest : mWorldMapItem
{
	/// <param name="itemData">the catalogue entry</param>
	/// <param name="itemId">the entry's key in the catalogue</param>
	public mQuest(Dictionary<string, object> itemData, int itemId) : base(itemData, itemId)
	{
		// These keys are not in the game's files. The rewards are read the way the neighbours
		// read them (mGoal's gold reward from "rewardCoins", mIsoObjectExt's experience from
		// "experience"); the others are named after the properties, with ids the way
		// mIsoObjectExt reads "regionId".
		HubID = GenericHelper.GetInt("hubId", itemData);
		AttemptCount1 = GenericHelper.GetInt("attemptCount1", itemData);
		RequiredEnergy = GenericHelper.GetInt("requiredEnergy", itemData);
		RequiredArmySize = GenericHelper.GetInt("requiredArmySize", itemData);
		RequiredAttack = GenericHelper.GetInt("requiredAttack", itemData);
		RequiredDefense = GenericHelper.GetInt("requiredDefense", itemData);
		Gold = GenericHelper.GetInt("rewardCoins", itemData);
		Experience = GenericHelper.GetInt("experience", itemData);
		// No progress until the server's quest data arrives.
		UserAttempts = 0;
		CompletionCount = 0;
	}

	/// <summary>
	/// Gets the ItemID of the hub the quest belongs to.
	/// </summary>
	public int HubID { get; private set; }

	/// <summary>
	/// Gets the number of attempts that finish the quest once.
	/// </summary>
	public int AttemptCount1 { get; private set; }

	/// <summary>
	/// Gets the energy one attempt takes.
	/// </summary>
	public int RequiredEnergy { get; private set; }

	/// <summary>
	/// Gets the army size an attempt needs.
	/// </summary>
	public int RequiredArmySize { get; private set; }

	/// <summary>
	/// Gets the attack score an attempt needs.
	/// </summary>
	public int RequiredAttack { get; private set; }

	/// <summary>
	/// Gets the defence score an attempt needs.
	/// </summary>
	public int RequiredDefense { get; private set; }

	/// <summary>
	/// Gets the gold an attempt pays.
	/// </summary>
	public int Gold { get; private set; }

	/// <summary>
	/// Gets the experience an attempt pays, before the jobs experience boost.
	/// </summary>
	public int Experience { get; private set; }

	/// <summary>
	/// Gets the attempts made since the quest was last finished.
	/// </summary>
	public float UserAttempts { get; private set; }

	/// <summary>
	/// Gets how many times the player has finished the quest; 1 or more counts as completed.
	/// </summary>
	public float CompletionCount { get; private set; }

	/// <summary>
	/// Applies the player's progress on this quest: one entry of the job reply's quest list
	/// ("i3152"), which is keyed by quest id.
	/// </summary>
	public void UpdateQuestData(Dictionary<string, object> userQuestData)
	{
		// The two keys are not in the game's files; they are taken as the next free keys after the
		// job reply's completed hubs ("i3151") and quests ("i3152").
		UserAttempts = GenericHelper.GetFloat("i3153", userQuestData);		// i3153 represents attempts made
		CompletionCount = GenericHelper.GetFloat("i3154", userQuestData);	// i3154 represents times completed
	}
}
