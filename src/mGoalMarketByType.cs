/*
 * Market goal aimed at an item type taken from selectedType. It does not derive from mGoalMarket,
 * so it declares its own totalItemsToBuy and itemSetBought.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalMarketByType : mGoal
{

	public int totalItemsToBuy { get { return completionCount; } set { completionCount = value; } }
	public  List<int> itemSetBought;

	public int itemTypeToBuy = -1;

	public mGoalMarketByType(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		itemTypeToBuy = GenericHelper.GetInt("selectedType", dic);   
		
		Dictionary<string,object> goalDic = GenericHelper.GetValue<string,Dictionary<string,object>>(Singleton<cData>.Instance.GameData.GoalServerDic, itemId.ToString());
		// itemSetBought is always non-null after construction. It holds the ids after the first
		// element of i331 only when that first element is positive, so "1,5" gives 5.
		itemSetBought = new List<int>();
		if(goalDic!=null)
		{
			string data = GenericHelper.GetString("i331", goalDic); 
			string[] tempDataArray = data.Split(',');
			this.currentCount = GenericHelper.IntValue( tempDataArray[0] );
			
			if(currentCount>0){
				//Starts fromm 1 because first character is the total count.
				for (int i=0; i< tempDataArray.Length-1;i++){
					itemSetBought.Add( GenericHelper.IntValue( tempDataArray[i+1] ));
				}
			}
		}


		
	}

}
