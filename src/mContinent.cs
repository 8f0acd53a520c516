using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A continent of the world map, the top of continents, zones, hubs and quests. Its zones name it
/// by ItemID, and the continents are shown in SortOrder.
/// </summary>
public class mContinent : mWorldMapItem
{
	/// <param name="itemData">the catalogue entry</param>
	/// <param name="itemId">the entry's key in the catalogue</param>
	public mContinent(Dictionary<string, object> itemData, int itemId) : base(itemData, itemId)
	{
	}
}
