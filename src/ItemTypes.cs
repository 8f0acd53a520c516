/// <summary>
/// Item type codes as the sell and buy dialog names them.
/// </summary>
public class ItemTypes
{
	public enum ItemTypesEnum
	{
		DecorItems = eCoreItemType.DECOR,
		WeaponItems = eCoreItemType.WEAPON,
		ArmourItems = eCoreItemType.ARMOUR,
		BoostItems = eCoreItemType.BOOST
	}
}
