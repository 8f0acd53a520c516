/*
 * Pending-purchase record kept in player prefs; RemovePendingPurchase stores a fresh all-empty
 * instance to clear it.
 */
using UnityEngine;

public class mPlayerPrefPendingItem
{
	public string productID;
	public string receipt;
	public string transactionID;

	public mPlayerPrefPendingItem()
	{
		productID = string.Empty;
		receipt = string.Empty;
		transactionID = string.Empty;
	}
}
