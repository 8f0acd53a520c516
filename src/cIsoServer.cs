using System.Collections.Generic;
using fastJSON;

/// <summary>
/// Requests of the iso map: saving moved and turned objects, storing an object, putting a stored
/// one back, selling a placed one, and fetching another player's kingdom.
/// </summary>
public class cIsoServer : Singleton<cIsoServer>
{
	private const string EDIT_URL_STRING = "ed/f/";
	private const string STORE_URL_STRING = "st/f/";
	private const string RESTORE_URL_STRING = "ust/f/";
	private const string SELL_URL_STRING = "ds/f/";
	private const string VISIT_URL_STRING = "vu/f/";

	protected cIsoServer()
	{
	}

	/// <summary>
	/// Sends edits: instance id -> {x, y, z, flipped, regionId}, as cGame builds them.
	/// </summary>
	public void EditObjects(Dictionary<string, object> edits)
	{
		string url = EDIT_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
		parameters.Add("edits", JSON.ToJSON(edits));
		Singleton<cServer>.Instance.SendPostRequest(url, parameters, EditObjectsComplete, EditObjectsFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void EditObjectsComplete(Dictionary<string, object> responseDict)
	{
		Singleton<cIso>.Instance.EditPlistCompleteOnServer();
	}

	public void EditObjectsFailed()
	{
		DebugUtility.Debug.LogError("Edit call failure.");
	}

	/// <summary>
	/// The path is prefix/uniqueId/instanceId/transactionId.
	/// </summary>
	public void StoreObject(mIsoObjectExt item)
	{
		mTransaction transaction = new mTransaction();
		transaction = transaction.Init(item, 1);
		string url = STORE_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + item.InstanceId + "/" + transaction.TransactionID;
		Singleton<cServer>.Instance.SendGetRequest(url, StoreObjectComplete, StoreObjectFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void StoreObjectComplete(Dictionary<string, object> responseDict)
	{
		Singleton<cIso>.Instance.StoreCompleteOnServer(TransactionItem(responseDict));
	}

	public void StoreObjectFailed()
	{
		DebugUtility.Debug.LogError("Store call failure.");
	}

	/// <summary>
	/// The path is prefix/uniqueId/instanceId/x/y/flip/regionId/transactionId, the tile and flip of
	/// the place the stored object is put back on.
	/// </summary>
	public void RestoreObject(mIsoObjectExt item)
	{
		mTransaction transaction = new mTransaction();
		transaction = transaction.Init(item, 1);
		string url = RESTORE_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + item.InstanceId + "/" + transaction.Location.x + "/" + transaction.Location.y + "/" + transaction.FlipInfo + "/" + transaction.RegionID + "/" + transaction.TransactionID;
		Singleton<cServer>.Instance.SendGetRequest(url, RestoreObjectComplete, RestoreObjectFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void RestoreObjectComplete(Dictionary<string, object> responseDict)
	{
		Singleton<cIso>.Instance.RestoreCompleteOnServer(TransactionItem(responseDict));
	}

	public void RestoreObjectFailed()
	{
		DebugUtility.Debug.LogError("Restore call failure.");
	}

	/// <summary>
	/// Sells one placed object through the sell path the inventory uses:
	/// prefix/uniqueId/instanceId/transactionId/count/stackInfo.
	/// </summary>
	public void SellObject(mIsoObjectExt item)
	{
		mTransaction transaction = new mTransaction();
		transaction = transaction.Init(item, 1);
		string url = SELL_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + item.InstanceId + "/" + transaction.TransactionID + "/" + transaction.CountNumber + "/" + transaction.StackInfo;
		Singleton<cServer>.Instance.SendGetRequest(url, SellObjectComplete, SellObjectFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void SellObjectComplete(Dictionary<string, object> responseDict)
	{
		Singleton<cAudio>.Instance.PlaySfxCoins();
		Singleton<cData>.Instance.UpdateUserData(GenericHelper.GetDictionary("i66", responseDict), true);
		Singleton<cIso>.Instance.SellCompleteOnServer(TransactionItem(responseDict));
	}

	public void SellObjectFailed()
	{
		DebugUtility.Debug.LogError("Sell call failure.");
	}

	/// <summary>
	/// The path is prefix/uniqueId/userName.
	/// </summary>
	public void GetUserInventory(string userName)
	{
		string url = VISIT_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + userName;
		Singleton<cServer>.Instance.SendGetRequest(url, GetUserInventoryComplete, GetUserInventoryFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void GetUserInventoryComplete(Dictionary<string, object> responseDict)
	{
		Singleton<cIso>.Instance.UserInventoryReceived(responseDict);
	}

	public void GetUserInventoryFailed()
	{
		Singleton<SNSLoader>.Instance.Hide();
	}

	/// <summary>
	/// The item of the transaction whose id the reply carries in "i55".
	/// </summary>
	private mIsoObjectExt TransactionItem(Dictionary<string, object> responseDict)
	{
		int transactionId = GenericHelper.GetInt("i55", responseDict);
		mTransaction transaction = GenericHelper.GetValue(Singleton<cData>.Instance.GameData.TransactionDict, transactionId) as mTransaction;
		return transaction.IsoObject;
	}
}
