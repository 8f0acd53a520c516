/// <summary>
/// Catalogue item type codes ("itemType"), as the market and info screens compare them.
/// </summary>
public enum eCoreItemType
{
	DECOR = 1,
	DEFENSE_BUILDING = 2,
	WEAPON = 6,
	ARMOUR = 7,
	// No code in the game's files names turrets or traps; these two codes are free in the list
	// above and are the ones the shipped catalogue uses for them.
	TURRET = 8,
	DEFENSE_TRAP = 9,
	BOOST = 12,
	CROP = 15,
	FARM_PLOT = 19,
	VEHICLE = 20
}
