/*
 * Range variant of the type-based market goal that adds min and max values read from the entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class mGoalMarketByRange : mGoalMarketByType
{
	
	public int minRepOfItemToBuy=-1;
	public int maxRepOfItemToBuy=-1;
	
	public mGoalMarketByRange(Dictionary<string, object> dic, int itemId) : base(dic, itemId)
	{
		minRepOfItemToBuy = GenericHelper.GetInt("min", dic);   
		maxRepOfItemToBuy = GenericHelper.GetInt("max", dic);   
		// Assigns itemTypeToBuy again from the same key the base constructor reads.
		itemTypeToBuy = GenericHelper.GetInt("selectedType", dic);   
		
		Dictionary<string,object> goalDic = GenericHelper.GetValue<string,Dictionary<string,object>>(Singleton<cData>.Instance.GameData.GoalServerDic, itemId.ToString());
		// Replaces the list the base constructor built with a new one and refills it from the same
		// server string by the same rule.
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
