using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A package waiting in the gift shop: a supply from an alliance member (Type 1), a gift (2) or a
/// VIP gift (4). The poller's lists hold one server entry per package, keyed by the package id.
/// </summary>
public class mGiftSupply
{
	/// <summary>
	/// An empty package, shown when an opened package is no longer held.
	/// </summary>
	public mGiftSupply()
	{
	}

	/// <summary>
	/// Reads one entry of the poller's package lists. The id is the key the open-package reply names
	/// the package by ("i562"), the sender the player-name key ("i31"), the timestamp the one
	/// messages carry ("i59"), the type the message-type key ("i435"), the quality the supply
	/// quality of the alliance ranks ("i496") and the tier the VIP tier of the purchase reply
	/// ("i3293"). These are inferred from those neighbours; the expiry's key is not in the game's
	/// files and is taken as the free key beside the package id and the "expired" flag ("i560").
	/// </summary>
	public mGiftSupply(Dictionary<string, object> serverEntry)
	{
		GiftSupplyId = GenericHelper.GetString("i562", serverEntry);
		SenderName = GenericHelper.GetString("i31", serverEntry);
		Timestamp = GenericHelper.GetObject("i59", serverEntry);
		Type = GenericHelper.GetObject("i435", serverEntry);
		Expiry = GenericHelper.GetString("i561", serverEntry);
		Quality = GenericHelper.GetInt("i496", serverEntry);
		VipTier = GenericHelper.GetInt("i3293", serverEntry);
	}

	/// <summary>
	/// Gets the package id, the key of the package in cGifts' lists.
	/// </summary>
	public string GiftSupplyId { get; private set; }

	/// <summary>
	/// Gets the name of the player who sent the package, to whom "send back" goes.
	/// </summary>
	public string SenderName { get; private set; }

	/// <summary>
	/// Gets the time the package was sent, as the server sent it (read with GenericHelper.IntValue).
	/// </summary>
	public object Timestamp { get; private set; }

	/// <summary>
	/// Gets the kind of package, as the server sent it (read with GenericHelper.IntValue): 1
	/// supply, 2 gift, 4 VIP gift.
	/// </summary>
	public object Type { get; private set; }

	/// <summary>
	/// Gets the game time at which the package expires, as text; cGifts compares it as text with
	/// the game timer's.
	/// </summary>
	public string Expiry { get; private set; }

	/// <summary>
	/// Gets the supply quality: 1 normal, 2 good, 3 high.
	/// </summary>
	public int Quality { get; private set; }

	/// <summary>
	/// Gets the VIP tier a VIP gift belongs to.
	/// </summary>
	public int VipTier { get; private set; }
}
