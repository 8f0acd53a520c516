/*
 * Sends market buy and sell requests to the game server as GET URLs and applies the replies.
 * SellItem and DoPurchase each wrap the item in an mTransaction, show the SNSLoader and build a
 * slash-separated path. The completion handlers find that transaction again in
 * GameData.TransactionDict by the id in the reply's i55 field. They copy the server's counts and
 * ids onto the item, update user data, and notify the inventory, weapon, armour, soldier, boost or
 * iso code. Every handler, success or failure, ends by hiding the loader shown at the start.
 */
using System.Collections.Generic;
using UnityEngine;

public class cMarketServer : Singleton<cMarketServer>
{
	/// <summary>
	/// Path prefixes for purchase and sell; DoPurchase and SellItem begin their URLs with the same
	/// text.
	/// </summary>
	private const string PURCHASE_URL_STRING = "dp/f/";

	private const string SELL_URL_STRING = "ds/f/";

	protected cMarketServer()
	{
	}

	public void SellItem(mIsoObjectExt item, int count)
	{
		Singleton<SNSLoader>.Instance.Show();
		mTransaction transaction = new mTransaction();
		transaction = transaction.Init(item, count);
		// The path is the prefix, UniqueId, the item's InstanceId, the transaction's
		// TransactionID, its CountNumber and its StackInfo, in that order.
		string urlString = "ds/f/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + transaction.IsoObject.InstanceId + "/" + transaction.TransactionID + "/" + transaction.CountNumber + "/" + transaction.StackInfo;
		Singleton<cServer>.Instance.SendGetRequest(urlString, SellComplete, SellFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void SellComplete(Dictionary<string, object> responseDict)
	{
		Singleton<cAudio>.Instance.PlaySfxCoins();
		mTransaction transaction = new mTransaction();
		// The sold item is recovered through the transaction whose id the reply carries in i55.
		int transactionId = GenericHelper.GetInt("i55", responseDict);
		transaction = (mTransaction)GenericHelper.GetValue(Singleton<cData>.Instance.GameData.TransactionDict, transactionId);
		mIsoObjectExt isoObject = transaction.IsoObject;
		// OwnedCount and user data are applied before the status check, so they update even when
		// i8 is not 5005; only the inventory and the weapon or armour notifications wait for that
		// status.
		isoObject.OwnedCount = GenericHelper.GetInt("i67", responseDict);
		Dictionary<string, object> userData = GenericHelper.GetDictionary("i66", responseDict);
		Singleton<cData>.Instance.UpdateUserData(userData, true);
		string status = GenericHelper.GetString("i8", responseDict);
		if (status != null && status.Equals("5005"))
		{
			if (isoObject.ItemType == 6)
			{
				Singleton<cInventory>.Instance.UpdateInventoryItemCount(isoObject);
				Singleton<cWeapons>.Instance.WeaponsPurchasedOrSold(isoObject.ItemID, isoObject.OwnedCount, isoObject.MaxCount);
			}
			else if (isoObject.ItemType == 7)
			{
				Singleton<cInventory>.Instance.UpdateInventoryItemCount(isoObject);
				Singleton<cArmours>.Instance.ArmoursPurchasedOrSold(isoObject.ItemID, isoObject.OwnedCount, isoObject.MaxCount);
			}
		}
		Singleton<SNSLoader>.Instance.Hide();
	}

	public void SellFailed()
	{
		Singleton<SNSLoader>.Instance.Hide();
	}

	public void DoPurchase(mIsoObjectExt item, int purchaseFromVault, int itemsCount = 1)
	{
		// If either the iso update dictionary or the edited-objects list holds entries,
		// EditPlistWithObject runs before the purchase request is built; either collection may be
		// null.
		if (Singleton<cIso>.Instance.updateObjectsDictionary != null && Singleton<cIso>.Instance.updateObjectsDictionary.Count > 0 || (Singleton<cData>.Instance.GameData.IsoEditedObjects != null && Singleton<cData>.Instance.GameData.IsoEditedObjects.Count > 0))
		{
			Singleton<cIso>.Instance.EditPlistWithObject();
		}
		mTransaction transaction = new mTransaction();
		transaction = transaction.Init(item, itemsCount);
		// Any value other than 1 is stored as 0 in GameData, while the URL below carries the raw
		// argument.
		if (purchaseFromVault == 1)
		{
			Singleton<cData>.Instance.GameData.PurchaseFromVault = 1;
		}
		else
		{
			Singleton<cData>.Instance.GameData.PurchaseFromVault = 0;
		}
		// Without a StackingVehicleInstanceId, the fixed value 5010 fills the last path segment.
		string vehicleInstanceId = "5010";
		if (item.StackingVehicleInstanceId != null)
		{
			vehicleInstanceId = item.StackingVehicleInstanceId;
		}
		// Unlike the sell URL, the transaction segment here is GameData.TransactionId, not the new
		// transaction's own TransactionID. The location follows as x, then y.
		string urlString = "dp/f/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + item.ItemID + "/" + transaction.Location.x + "/" + transaction.Location.y + "/" + transaction.FlipInfo + "/" + Singleton<cData>.Instance.GameData.TransactionId + "/" + transaction.CountNumber + "/" + transaction.StackInfo + "/" + transaction.RegionID + "/" + purchaseFromVault + "/" + vehicleInstanceId;
		Singleton<cServer>.Instance.SendGetRequest(urlString, PurchaseComplete, PurchaseFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void PurchaseComplete(Dictionary<string, object> responseDict)
	{
		mTransaction transaction = new mTransaction();
		int transactionId = GenericHelper.GetInt("i55", responseDict);
		transaction = (mTransaction)GenericHelper.GetValue(Singleton<cData>.Instance.GameData.TransactionDict, transactionId);
		mIsoObjectExt isoObject = transaction.IsoObject;
		string status = GenericHelper.GetString("i161", responseDict);
		// Status 5002 in i161 takes the failure branch. It shows the lost-coins dialog, undoes the
		// placement for objects that are neither stackable nor type 11, and refreshes the labels
		// of whichever market is current.
		if (status != null && status.Equals("5002"))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_LOST_COINS", cCommonDialog.dialogButtonType.Ok, null);
			if (!GenericHelper.IsStackableobject(transaction.IsoObject) && isoObject.ItemType != 11)
			{
				Singleton<cIso>.Instance.PurchaseCanceled(transaction.IsoObject, transaction.CountNumber);
			}
			if (Singleton<cMarket>.Instance.currentMarket == cMarket.MarketType.baseMarket)
			{
				Singleton<cBase>.Instance.RefreshLabels();
			}
			else if (Singleton<cMarket>.Instance.currentMarket == cMarket.MarketType.armyMarket)
			{
				Singleton<cArmyMarket>.Instance.RefreshLabels();
			}
			else if (Singleton<cMarket>.Instance.currentMarket == cMarket.MarketType.expansionMarket)
			{
				Singleton<cExpansions>.Instance.RefreshLabels();
			}
		}
		else
		{
			// Stackable items take their InstanceId, TimeStamp and OwnedCount from i58, i59 and
			// i67; user data from i66 is applied only inside the type 6 or 7, 12 and 21 branches.
			if (GenericHelper.IsStackableobject(isoObject))
			{
				Singleton<cAudio>.Instance.PlaySfxCoins();
				Dictionary<string, object> userData = GenericHelper.GetDictionary("i66", responseDict);
				isoObject.InstanceId = GenericHelper.GetString("i58", responseDict);
				isoObject.TimeStamp = GenericHelper.GetInt("i59", responseDict);
				isoObject.OwnedCount = GenericHelper.GetInt("i67", responseDict);
				if (isoObject.ItemType == 6 || isoObject.ItemType == 7)
				{
					Singleton<cInventory>.Instance.AddItemToInventory(isoObject);
					Singleton<cData>.Instance.UpdateUserData(userData, true);
					if (isoObject.ItemType == 6)
					{
						Singleton<cWeapons>.Instance.WeaponsPurchasedOrSold(isoObject.ItemID, isoObject.OwnedCount, isoObject.MaxCount);
						if (Singleton<cTutorial>.Instance.IsTutorialMode())
						{
							Singleton<cTutorial>.Instance.WeaponPurchased();
						}
					}
					else
					{
						Singleton<cArmours>.Instance.ArmoursPurchasedOrSold(isoObject.ItemID, isoObject.OwnedCount, isoObject.MaxCount);
					}
				}
				else if (isoObject.ItemType == 12)
				{
					// BoostCode 2, 3 and 4 each copy the new count, id and timestamp onto a shared
					// boost object in GameData, and that object, not the purchased one, goes into
					// the inventory. Other codes copy nothing but still update user data and
					// refresh.
					if (isoObject.BoostCode == 2)
					{
						Singleton<cData>.Instance.GameData.ReGrowthBoostObject.OwnedCount = isoObject.OwnedCount;
						Singleton<cData>.Instance.GameData.ReGrowthBoostObject.InstanceId = isoObject.InstanceId;
						Singleton<cData>.Instance.GameData.ReGrowthBoostObject.TimeStamp = isoObject.TimeStamp;
						Singleton<cInventory>.Instance.AddItemToInventory(Singleton<cData>.Instance.GameData.ReGrowthBoostObject);
					}
					else if (isoObject.BoostCode == 3)
					{
						Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount = isoObject.OwnedCount;
						Singleton<cData>.Instance.GameData.BoostEnergyObject.InstanceId = isoObject.InstanceId;
						Singleton<cData>.Instance.GameData.BoostEnergyObject.TimeStamp = isoObject.TimeStamp;
						Singleton<cInventory>.Instance.AddItemToInventory(Singleton<cData>.Instance.GameData.BoostEnergyObject);
					}
					else if (isoObject.BoostCode == 4)
					{
						Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount = isoObject.OwnedCount;
						Singleton<cData>.Instance.GameData.BoostStaminaObject.InstanceId = isoObject.InstanceId;
						Singleton<cData>.Instance.GameData.BoostStaminaObject.TimeStamp = isoObject.TimeStamp;
						Singleton<cInventory>.Instance.AddItemToInventory(Singleton<cData>.Instance.GameData.BoostStaminaObject);
					}
					Singleton<cData>.Instance.UpdateUserData(userData, true);
					Singleton<cExpansions>.Instance.RefreshLabels();
					Singleton<cExpansions>.Instance.ReloadBoosts();
				}
				else if (isoObject.ItemType == 21)
				{
					Singleton<cAudio>.Instance.PlaySfxBuySoldier();
					// The delta is taken before ArmyCount is overwritten: a previous count of 10
					// and an OwnedCount of 15 give cSoldiers 5 new soldiers.
					int armyCount = isoObject.OwnedCount - Singleton<cData>.Instance.PlayerData.ArmyCount;
					Singleton<cData>.Instance.PlayerData.ArmyCount = isoObject.OwnedCount;
					Singleton<cData>.Instance.UpdateUserData(userData, true);
					Singleton<cArmyMarket>.Instance.RefreshLabels();
					Singleton<cSoldiers>.Instance.PurchaseComplete(armyCount);
					if (Singleton<cTutorial>.Instance.IsTutorialMode())
					{
						Singleton<cTutorial>.Instance.SoldierPurchased();
					}
				}
			}
			else
			{
				Singleton<cAudio>.Instance.PlaySfxCoins();
				// Clearing the stacking id makes a later DoPurchase of this object fall back to
				// the default segment.
				isoObject.StackingVehicleInstanceId = null;
				isoObject.InstanceId = GenericHelper.GetString("i58", responseDict);
				isoObject.TimeStamp = GenericHelper.GetInt("i59", responseDict);
				isoObject.OwnedCount = GenericHelper.GetInt("i67", responseDict);
				Dictionary<string, object> userData = GenericHelper.GetDictionary("i66", responseDict);
				Singleton<cData>.Instance.UpdateUserData(userData, true);
				if (isoObject.ItemType == 11)
				{
					// Type 11 resizes the map instead of completing a placed object.
					Singleton<cIso>.Instance.SetMapSize(isoObject);
					Singleton<cIso>.Instance.setMapItemsCountArray();
				}
				else
				{
					Singleton<cIso>.Instance.PurchaseCompleteOnServer(isoObject);
				}
			}
			// Goal progress counts only successful purchases, not the 5002 branch.
			Singleton<cGoalsUpdate>.Instance.Update_GOAL_BUY_MKT(isoObject);
			Singleton<cGoalsUpdate>.Instance.Update_GOAL_BUY_MKT_BY_RANGE(isoObject.ItemID, isoObject.Reputation);
			Singleton<cGoalsUpdate>.Instance.Update_GOAL_BUY_MKT_BY_TYPE(isoObject.ItemID, isoObject.ItemType);
		}
		// Runs after both branches: an open dominion dialog is closed and reopened.
		if (Singleton<cDominion>.Instance.isOpen)
		{
			Singleton<cDominion>.Instance.CancelDialogClicked();
			Singleton<cDominion>.Instance.Open();
		}
		Singleton<SNSLoader>.Instance.Hide();
	}

	public void PurchaseFailed()
	{
		// Only logs and hides the loader; nothing is undone here, unlike the 5002 branch of
		// PurchaseComplete.
		DebugUtility.Debug.LogError("purchase failed");
		Singleton<SNSLoader>.Instance.Hide();
	}
}
