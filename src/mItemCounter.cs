/*
 * Keeps a running integer total per item ID: adding to an unknown ID starts it at the added
 * amount, and reading an unknown ID returns 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class mItemCounter
{
	
	Dictionary<int,int> itemCounterDic;

	public mItemCounter()
	{
		itemCounterDic = new Dictionary<int,int>();
	}

	/// <summary>
	/// Two calls to Increment(7, 2) leave 4 for ID 7, while Create sets the total outright.
	/// </summary>
	public void Increment(int itemID, int value)
	{
		int returnValue;

		if(itemCounterDic.TryGetValue(itemID,out returnValue))
		{
			itemCounterDic[itemID] += value;
		}

		else
		{
			itemCounterDic[itemID] = value;
		}
	}

	public void Create(int itemID, int value)
	{
		itemCounterDic[itemID] = value;
	}

	public int GetValue(int itemID)
	{
		int returnValue;
		
		if(itemCounterDic.TryGetValue(itemID,out returnValue))
		{
			return itemCounterDic[itemID];
		}
		
		return 0;
	}


	public void Clear()
	{
		itemCounterDic.Clear();    
	}

}
