/// <summary>
/// Reply keys of an offer purchase. The values are the keys the other server classes read for the
/// same fields (i57 item id, i59 timestamp, i67 owned count, i62 instances, i3160 heroes).
/// </summary>
public class kServerResponseKeys
{
	public const string CATALOG_INSTANCES_LIST = "i62";
	public const string CATALOG_ITEM_ID_TAG = "i57";
	public const string ISModifiedTimestamp = "i59";
	public const string CATALOG_INSTANCE_COUNT_TAG = "i67";

	public class UserHeroesParameters
	{
		public const string HERO_INSTANCES_LIST_TAG = "i3160";
	}
}
