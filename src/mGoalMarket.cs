/*
 * Market purchase goal that parses the allowed item ids from itemSet and the ids already bought
 * from the server state string.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalMarket : mGoal
{
	public int[] itemSetToBuyFrom;
	public int totalItemsToBuy { get { return completionCount; } set { completionCount = value; } }
	public  List<int> itemSetBought;


	public mGoalMarket(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		string itemIdStrings = GenericHelper.GetString("itemSet", dic); 
		// Each comma-separated entry goes through int.Parse, which throws on a non-numeric entry;
		// "3,7,9" yields 3, 7 and 9.
		string[] stringArray = itemIdStrings.Split(',');
		this.itemSetToBuyFrom = new int[stringArray.Length];
		for ( int i = 0; i < stringArray.Length; i++)
		{
			itemSetToBuyFrom[i] = int.Parse(stringArray[i]);
		}

		Dictionary<string,object> goalDic = GenericHelper.GetValue<string,Dictionary<string,object>>(Singleton<cData>.Instance.GameData.GoalServerDic, itemId.ToString());
		itemSetBought = new List<int>();
		if(goalDic!=null)
		{
			string data = GenericHelper.GetString("i331", goalDic); 
			string[] tempDataArray = data.Split(',');
			this.currentCount = GenericHelper.IntValue( tempDataArray[0] );

			// Bought ids are collected only when the count is positive. "2,14,27" gives
			// currentCount 2 and itemSetBought 14 and 27, while "0,14" leaves the list empty.
			if(currentCount>0){
				//Starts fromm 1 because first character is the total count.
				for (int i=0; i< tempDataArray.Length-1;i++){
					itemSetBought.Add( GenericHelper.IntValue( tempDataArray[i+1] ));
				}
			}

			
		}
	}
}
