/*
 * Sends income-collection requests to the server and routes the reply back to cIncome.
 * CollectIncome registers a transaction for the object with a count of 1 and builds a GET path
 * from the player's unique id, the object's instance id and the transaction id. The reply handler
 * looks up the returned transaction id in GameData.TransactionDict to recover the object, then
 * refreshes player data and passes the coin amount on.
 */
using UnityEngine;
using System.Collections.Generic;
using DebugUtility;

public class cIncomeServer : Singleton<cIncomeServer> 
{
	private const string CASH_PROPERTY_URL 	= "cp/f/";
 
	public void CollectIncome (mIsoObjectExt item) 
	{		
		mTransaction transaction = new mTransaction();
		transaction = transaction.Init (item, 1);

		// The path segments are, in order, the unique id, the instance id and the transaction id.
		string url = CASH_PROPERTY_URL + Singleton<cData>.Instance.GameData.UniqueId + "/" + transaction.IsoObject.InstanceId+ "/" + transaction.TransactionID;
		Singleton<cServer>.Instance.SendGetRequest(url, CollectIncomeComplete, CollectIncomeFailed,kServer.REQUEST_TYPE.None,false);
	}
	
	public void CollectIncomeComplete(Dictionary<string,object> responseDict) 
	{
		mTransaction transaction 		= new mTransaction();
		int transactionID 				= GenericHelper.GetInt("i55", responseDict);
		
		transaction						= GenericHelper.GetValue 
		<int, object> 
			(
				Singleton<cData>.Instance.GameData.TransactionDict, 
				transactionID
		) as mTransaction;
		
		mIsoObjectExt isoObj 			= transaction.IsoObject;
		
		Dictionary<string, object>playerDict	= GenericHelper.GetDictionary("i66", responseDict);		
		Singleton<cData>.Instance.UpdateUserData(playerDict, true);

		int coins 						= GenericHelper.GetInt("i22", responseDict);
		Singleton<cIncome>.Instance.CollectIncomeComplete(isoObj,coins);
	}
	
	public void CollectIncomeFailed() 
	{		
		// Failure is only logged. The object's TimeStamp has already been reset by
		// cIncome.CollectIncome before the request was sent.
		DebugUtility.Debug.LogError("Cash property call failure.");
	}
}
