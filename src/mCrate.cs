using System.Collections.Generic;

/// <summary>
/// A crate sold for gems: a summon crate of heroes (GameData.SummonCrateItems) or a special crate
/// of items (GameData.SpecialsCrateItems). It is read with the catalogue's item keys. Each of the
/// four rarities has six slots holding catalogue item ids; an empty slot reads as -1.
/// </summary>
public class mCrate
{
	#region Member Variables

	private const int SLOTS_PER_RARITY = 6;

	private int crateId;
	private string crateName;
	private Dictionary<string, object> multiLingualItemName;
	private int gems;
	private bool isVisible;
	private bool isDownloadedImage;
	private Dictionary<string, object> image;
	private Dictionary<string, object> bannerImage;
	private int probabilityRare;
	private int probabilityEpic;
	private int probabilityLegendary;
	private int[] uncommonItems;
	private int[] rareItems;
	private int[] epicItems;
	private int[] legendaryItems;

	#endregion

	/// <param name="crateData">the crate's catalogue entry</param>
	/// <param name="crateId">its item id, which the purchase and summon requests send</param>
	public mCrate(Dictionary<string, object> crateData, int crateId)
	{
		this.crateId = crateId;
		crateName = GenericHelper.GetString("itemName", crateData);
		multiLingualItemName = GenericHelper.GetDictionary("itemNameMultiLingual", crateData);
		gems = GenericHelper.GetInt("diamonds", crateData);
		// As for other catalogue items, only 0 hides the crate.
		isVisible = GenericHelper.GetInt("isVisible", crateData) != 0;
		isDownloadedImage = GenericHelper.GetBool("isDownloadedImage", crateData);
		image = GenericHelper.GetDictionary("image", crateData);
		bannerImage = GenericHelper.GetDictionary("bannerImage", crateData);
		// Whole percentages, like the fixed 100 the crate info shows for uncommon.
		probabilityRare = GenericHelper.GetInt("probabilityRare", crateData);
		probabilityEpic = GenericHelper.GetInt("probabilityEpic", crateData);
		probabilityLegendary = GenericHelper.GetInt("probabilityLegendary", crateData);
		uncommonItems = GetSlots("uncommonItem", crateData);
		rareItems = GetSlots("rareItem", crateData);
		epicItems = GetSlots("epicItem", crateData);
		legendaryItems = GetSlots("legendaryItem", crateData);
	}

	/// <summary>
	/// Reads the keys keyPrefix1 to keyPrefix6, for example "rareItem1" to "rareItem6".
	/// </summary>
	private static int[] GetSlots(string keyPrefix, Dictionary<string, object> crateData)
	{
		int[] slots = new int[SLOTS_PER_RARITY];
		for (int i = 0; i < SLOTS_PER_RARITY; i++)
		{
			slots[i] = GenericHelper.GetInt(keyPrefix + (i + 1), crateData);
		}
		return slots;
	}

	#region Properties

	public int CrateId { get { return crateId; } }
	public string CrateName { get { return crateName; } }
	public Dictionary<string, object> MultiLingualItemName { get { return multiLingualItemName; } }
	/// <summary>
	/// Price in gems.
	/// </summary>
	public int Gems { get { return gems; } }
	public bool IsVisible { get { return isVisible; } }
	public bool IsDownloadedImage { get { return isDownloadedImage; } }
	/// <summary>
	/// "prefab_name" and "bundle_name" of the crate picture; BannerImage likewise for its banner.
	/// </summary>
	public Dictionary<string, object> Image { get { return image; } }
	public Dictionary<string, object> BannerImage { get { return bannerImage; } }
	public int ProbabilityRare { get { return probabilityRare; } }
	public int ProbabilityEpic { get { return probabilityEpic; } }
	public int ProbabilityLegendary { get { return probabilityLegendary; } }

	public int UncommonItem1 { get { return uncommonItems[0]; } }
	public int UncommonItem2 { get { return uncommonItems[1]; } }
	public int UncommonItem3 { get { return uncommonItems[2]; } }
	public int UncommonItem4 { get { return uncommonItems[3]; } }
	public int UncommonItem5 { get { return uncommonItems[4]; } }
	public int UncommonItem6 { get { return uncommonItems[5]; } }

	public int RareItem1 { get { return rareItems[0]; } }
	public int RareItem2 { get { return rareItems[1]; } }
	public int RareItem3 { get { return rareItems[2]; } }
	public int RareItem4 { get { return rareItems[3]; } }
	public int RareItem5 { get { return rareItems[4]; } }
	public int RareItem6 { get { return rareItems[5]; } }

	public int EpicItem1 { get { return epicItems[0]; } }
	public int EpicItem2 { get { return epicItems[1]; } }
	public int EpicItem3 { get { return epicItems[2]; } }
	public int EpicItem4 { get { return epicItems[3]; } }
	public int EpicItem5 { get { return epicItems[4]; } }
	public int EpicItem6 { get { return epicItems[5]; } }

	public int LegendaryItem1 { get { return legendaryItems[0]; } }
	public int LegendaryItem2 { get { return legendaryItems[1]; } }
	public int LegendaryItem3 { get { return legendaryItems[2]; } }
	public int LegendaryItem4 { get { return legendaryItems[3]; } }
	public int LegendaryItem5 { get { return legendaryItems[4]; } }
	public int LegendaryItem6 { get { return legendaryItems[5]; } }

	#endregion
}
