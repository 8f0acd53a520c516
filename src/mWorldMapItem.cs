using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What the catalogue entries of the world map (continents, zones, hubs and quests) have in
/// common: the id, the name in the default language and in every language, the sort order and the
/// unlock level. The keys are the catalogue's own, as mIsoObjectExt and mGoal read them; a missing
/// number reads as -1 and a missing name as null.
/// </summary>
public class mWorldMapItem
{
	/// <param name="itemData">the catalogue entry</param>
	/// <param name="itemId">the entry's key in the catalogue</param>
	protected mWorldMapItem(Dictionary<string, object> itemData, int itemId)
	{
		ItemID = itemId;
		ItemName = GenericHelper.GetString("itemName", itemData);
		MultiLingualItemName = GenericHelper.GetDictionary("itemNameMultiLingual", itemData);
		SortOrder = GenericHelper.GetInt("sortOrder", itemData);
		UnlockLevel = GenericHelper.GetInt("unlockLevel", itemData);
	}

	/// <summary>
	/// Gets the catalogue id; zones, hubs and quests name their parent by it.
	/// </summary>
	public int ItemID { get; private set; }

	/// <summary>
	/// Gets the name in the default language, the fallback of MultiLingualItemName.
	/// </summary>
	public string ItemName { get; private set; }

	/// <summary>
	/// Gets the name by language code, for cLocale.GetLocalizedDynamicString.
	/// </summary>
	public Dictionary<string, object> MultiLingualItemName { get; private set; }

	/// <summary>
	/// Gets the position among the siblings; lists are sorted on it ascending.
	/// </summary>
	public int SortOrder { get; private set; }

	/// <summary>
	/// Gets the player level from which the entry is open.
	/// </summary>
	public int UnlockLevel { get; private set; }
}
