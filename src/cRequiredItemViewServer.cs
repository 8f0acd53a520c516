/*
 * Declares the bulk-purchase request path and the entry points for buying up to three items, each
 * with a count and stack flag, plus a vault flag and success and failure callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class cRequiredItemViewServer : Singleton <cRequiredItemViewServer>
{
	const string DO_BULK_PURCHASE_URL_STRING = "dpb/f/";
	
	private cRequiredItemViewServer(){}
	
	public void DoBulkPurchase( int item1ID, int item1Count, string stackFlag1, int item2ID, int item2Count, string stackFlag2, int item3ID, int item3Count, string stackFlag3, int vaultFlag )	
	{
	}
	
	public void DoBulkPurchaseComplete( Dictionary<string,object> responseDict )
	{
	}
	
	public void DoBulkPurchaseFailed()
	{
	}
}
