/*
 * Base goal model, built from a catalog dictionary plus the player's server goal state. The
 * constructor reads type, category, counts, rewards and sort order, and localizes the name and
 * both descriptions. It then overlays progress and completion from GoalServerDic. Subclasses run
 * this constructor first and may then overwrite completionCount through their own alias
 * properties.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoal
{	
	public bool isCompleted;
	public GoalType type = GoalType.None;
	public GoalCategory categoryCode;
	public int itemId = -1;
	public int sortOrder;
	public string name;
	public string shortDescription;
	public string longDescription;
	public int currentCount;
	public int completionCount;
	public int unlockLevel;
	public int rewardGold;
	public int rewardGems;
	public int rewardItemID;
	public bool isVisible = true;

	public mGoal(Dictionary<string,object> dictionary, int itemId)
	{
		this.itemId = itemId;
		type = (GoalType)GenericHelper.GetInt("itemType", dictionary);
		unlockLevel = GenericHelper.GetInt("unlockLevel", dictionary);
		categoryCode = (GoalCategory)GenericHelper.GetInt("categoryCode", dictionary);
		completionCount = GenericHelper.GetInt("completionCount", dictionary);
		// Floors completionCount at 1, giving cGoalsView's progress division a nonzero divisor for
		// goals that keep this value; 0 or -3 both become 1.
		completionCount = completionCount < 1 ? 1 :  completionCount ;
		rewardGold = GenericHelper.GetInt("rewardCoins", dictionary);
		rewardGems = GenericHelper.GetInt("rewardDiamonds", dictionary);
		rewardItemID = GenericHelper.GetInt("rewardItem", dictionary);
		sortOrder = GenericHelper.GetInt("sortOrder", dictionary);

		string nameString = GenericHelper.GetString("itemName", dictionary);
		Dictionary <string, object> nameDic =  GenericHelper.GetDictionary("shortDescMultiLingual", dictionary);
		Dictionary <string, object> descriptionDic =  GenericHelper.GetDictionary("longDescMultiLingual", dictionary);
		string description =  GenericHelper.GetString("shortDesc", dictionary);
		string longDescription =  GenericHelper.GetString("longDesc", dictionary);

		
		// Each text is produced by passing a multilingual dictionary and the plain string from the
		// same entry to GetLocalizedDynamicString.
		this.shortDescription = Singleton<cLocale>.Instance.GetLocalizedDynamicString(nameDic,description);
		this.longDescription = Singleton<cLocale>.Instance.GetLocalizedDynamicString(descriptionDic,longDescription);

		Dictionary <string, object> nameNewDic =  GenericHelper.GetDictionary("itemNameMultiLingual", dictionary);
		this.name = Singleton<cLocale>.Instance.GetLocalizedDynamicString(nameNewDic,nameString);
		Dictionary<string,object> goalDic = GenericHelper.GetValue<string,Dictionary<string,object>>(Singleton<cData>.Instance.GameData.GoalServerDic, itemId.ToString());

		// With no server entry, currentCount stays 0 and isCompleted stays false. Otherwise only
		// the first comma-separated element of i331 becomes currentCount, so "4,17" gives 4.
		if(goalDic!=null)
		{
			string data = GenericHelper.GetString("i331", goalDic); 
			string[] tempDataArray = data.Split(',');
			currentCount = GenericHelper.IntValue( tempDataArray[0] );

			string goalState = GenericHelper.GetString("i332", goalDic); 
			// isCompleted is set only when i332 equals this exact string; any other value, or a
			// null one, leaves it false.
			if( goalState != null && goalState.Equals( "5002" ))
			{
				isCompleted = true;
			}
		}
		
	}
	
	/// <summary>
	/// Skips all parsing, so fields keep their initializers: completionCount is 0, itemId is -1 and
	/// type is None.
	/// </summary>
	public mGoal(){}

}
