using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A request to the server that waits for its reply. Init and the Prepare methods give it the next
/// id of GameData.TransactionId and register it in GameData.TransactionDict under that id. The id
/// goes to the server ("tran_id" or a segment of the path) and comes back in the reply as "i55", by
/// which the reply's handler finds the transaction again and, in it, what the request was for.
/// </summary>
public class mTransaction
{
	/// <summary>
	/// Gets the id the transaction is registered under; 0 until it is registered.
	/// </summary>
	public int TransactionID { get; private set; }

	/// <summary>
	/// Gets the item the request is about (bought, sold, collected, planted, ...).
	/// </summary>
	public mIsoObjectExt IsoObject { get; private set; }

	/// <summary>
	/// Gets how many of the item the request is for.
	/// </summary>
	public int CountNumber { get; private set; }

	/// <summary>
	/// Gets the map tile of the item (x, y); 0, 0 for an item that is not on the map.
	/// </summary>
	public Vector2 Location { get; private set; }

	/// <summary>
	/// Gets 1 when the item is placed flipped on the map, else 0.
	/// </summary>
	public int FlipInfo { get; private set; }

	/// <summary>
	/// Gets 1 when the item is held as a counted stack (GenericHelper.IsStackableobject), else 0.
	/// The server's meaning of this path segment is not in the game's files; the name and the
	/// count beside it in the path imply it tells a stack from a single instance.
	/// </summary>
	public int StackInfo { get; private set; }

	/// <summary>
	/// Gets the map region the item is in.
	/// </summary>
	public int RegionID { get; private set; }

	/// <summary>
	/// Gets/Sets the farm plots a planting or harvest request is for.
	/// </summary>
	public List<mIsoObjectExt> FarmPlots { get; set; }

	/// <summary>
	/// Gets the inbox message an alliance request answers.
	/// </summary>
	public string MessageId { get; private set; }

	/// <summary>
	/// Gets the crate being bought.
	/// </summary>
	public mCrate CrateData { get; private set; }

	/// <summary>
	/// Registers a request about count of item. Where the item is on the map, its tile and flip
	/// come from its iso object, as cGame saves them.
	/// </summary>
	/// <returns>this transaction</returns>
	public mTransaction Init(mIsoObjectExt item, int count)
	{
		IsoObject = item;
		CountNumber = count;
		RegionID = item.RegionID;
		StackInfo = GenericHelper.IsStackableobject(item) ? 1 : 0;

		global::IsoObject isoTile = item.IsoUserData as global::IsoObject;
		if (isoTile != null)
		{
			Location = new Vector2(isoTile.locationOnMap.x, isoTile.locationOnMap.y);
			FlipInfo = isoTile.flipped ? 1 : 0;
		}

		Register();
		return this;
	}

	/// <summary>
	/// Registers a request that answers the inbox message messageId.
	/// </summary>
	/// <returns>this transaction</returns>
	public mTransaction PrepareMessageTransaction(string messageId)
	{
		MessageId = messageId;
		Register();
		return this;
	}

	/// <summary>
	/// Registers a request to buy crate.
	/// </summary>
	/// <returns>this transaction</returns>
	public mTransaction PrepareCrateTransaction(mCrate crate)
	{
		CrateData = crate;
		Register();
		return this;
	}

	/// <summary>
	/// Takes the next id and registers this transaction under it. GameData.TransactionId is left
	/// at that id, which cMarketServer.DoPurchase sends in place of TransactionID.
	/// </summary>
	void Register()
	{
		mGameData gameData = Singleton<cData>.Instance.GameData;
		gameData.TransactionId++;
		TransactionID = gameData.TransactionId;
		gameData.TransactionDict[TransactionID] = this;
	}
}
