/*
 * Sends sell requests and applies the server's reply. The reply's i55 transaction id is matched in
 * GameData.TransactionDict to recover the object being sold. Player data is refreshed on every
 * reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class cInventoryServer : Singleton<cInventoryServer> 
{
	//Sell
	private const string SELL_URL_STRING = "ds/f/";

	protected cInventoryServer() {
	}
    
	public void SellItem (mIsoObjectExt item, int count) 
	{
		//count is for the inventory item.
		if(item.ItemType != 20)
		{
			// The loader is skipped for type 20. SellComplete hides it on every reply it handles.
			Singleton<SNSLoader>.Instance.Show();
		}
		mTransaction transaction = new mTransaction();
		transaction = transaction.Init(item, count);
		
		// The path segments are, in order, the unique id, the instance id, the transaction id, the
		// count and the stack info.
		string url = SELL_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + transaction.IsoObject.InstanceId + "/" + transaction.TransactionID + "/" + transaction.CountNumber + "/" + transaction.StackInfo;
		
		Singleton<cServer>.Instance.SendGetRequest(url, SellComplete, SellFailed,kServer.REQUEST_TYPE.None,false);
	}

	public void SellComplete(Dictionary<string,object> responseDict) 
	{
		Singleton<cAudio>.Instance.PlaySfxCoins();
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
		
		string errorCode = GenericHelper.GetString("i8" ,responseDict);
		// Inventory and world state change only when i8 equals "5005".
		if(errorCode != null && errorCode.Equals("5005"))
		{
			if(isoObj.ItemType == 20)
			{
				
				// The sold amount is the count before the sale minus the reported remaining count.
				// For example, 5 owned with 3 remaining passes 2 to cIso.
				int itemCount = isoObj.OwnedCount;
				isoObj.OwnedCount = GenericHelper.GetInt ("i67", responseDict);		
				Singleton<cIso>.Instance.SellingCompleteOnServer(isoObj, itemCount - isoObj.OwnedCount);
				
			}
			else
			{
				// Other types go through cInventory.SellComplete with a view reload.
				Singleton<cInventory>.Instance.SellComplete (isoObj, responseDict, true);
			}
		}
		
		Singleton<SNSLoader>.Instance.Hide();
	}	
	
	public void SellFailed() 
	{		
	}
}
