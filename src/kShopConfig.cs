/// <summary>
/// Item type codes the offers screen treats apart when an offer's items are added.
/// </summary>
public class kShopConfig
{
	// Fertilizers are sold as boosts in this catalogue; the game's files give no other code for them.
	public const int FORTILIZER_OBJECT_TYPE = (int)eCoreItemType.BOOST;
	public const int FORTILIZER_OBJECT_TYPE_1 = (int)eCoreItemType.BOOST;
	public const int BOOSTER_OBJECT = (int)eCoreItemType.BOOST;
	// Counted by owned amount, like the vehicles (type 20) the inventory counts the same way.
	public const int SHIPABLE_ITEM_VIP_TYPE = (int)eCoreItemType.VEHICLE;
}
