using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A hub of a zone, holding the quests (jobs) that name it. A hub with a parent stays locked until
/// the parent hub is completed; the player's completed hubs come from the server with the zone's
/// quest data and are marked through UpdateIsHubCompleted.
/// </summary>
public class mHub : mWorldMapItem
{
	/// <param name="itemData">the catalogue entry</param>
	/// <param name="itemId">the entry's key in the catalogue</param>
	public mHub(Dictionary<string, object> itemData, int itemId) : base(itemData, itemId)
	{
		// Neither key is in the game's files; they are named the way mIsoObjectExt reads
		// "regionId". A top-level hub has no parent key, so it reads -1, the value cZone takes for
		// "no parent".
		ZoneID = GenericHelper.GetInt("zoneId", itemData);
		ParentHub = GenericHelper.GetInt("parentHub", itemData);
		IsCompleted = false;
	}

	/// <summary>
	/// Gets the ItemID of the zone the hub belongs to.
	/// </summary>
	public int ZoneID { get; private set; }

	/// <summary>
	/// Gets the ItemID of the hub that must be completed first, or -1 for a top-level hub.
	/// </summary>
	public int ParentHub { get; private set; }

	/// <summary>
	/// Gets whether the player has completed the hub; false until the server says so.
	/// </summary>
	public bool IsCompleted { get; private set; }

	/// <summary>
	/// Marks the hub completed or not, as the player's data from the server says.
	/// </summary>
	public void UpdateIsHubCompleted(bool isCompleted)
	{
		IsCompleted = isCompleted;
	}
}
