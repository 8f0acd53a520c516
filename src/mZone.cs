using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A zone of a continent. The continent view shows four of them in SortOrder, locked below
/// UnlockLevel; opening one asks the server for the player's progress on its quests.
/// </summary>
public class mZone : mWorldMapItem
{
	/// <param name="itemData">the catalogue entry</param>
	/// <param name="itemId">the entry's key in the catalogue</param>
	public mZone(Dictionary<string, object> itemData, int itemId) : base(itemData, itemId)
	{
		// The catalogue's key is not in the game's files; it is named the way mIsoObjectExt reads
		// "regionId".
		ContinentID = GenericHelper.GetInt("continentId", itemData);
	}

	/// <summary>
	/// Gets the ItemID of the continent the zone belongs to.
	/// </summary>
	public int ContinentID { get; private set; }
}
