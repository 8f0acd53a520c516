/// <summary>
/// Constants of the iso map: the Unity layer its sprites draw on, the map's corner points, the
/// catalogue item types the map code tells apart, and the iso dialog modes.
/// </summary>
public class kIso
{
	/// <summary>
	/// The Unity layer of the map's sprites, which the iso camera draws. The game's files do not
	/// name it; 8 is the first layer free for a project's own use.
	/// </summary>
	public const int ISO_LAYER_ID = 8;

	/// <summary>
	/// Centres of the map's four corner tiles, in iso layer units.
	/// </summary>
	public struct ISO_MAP_BOUNDARY_POINTS
	{
		public Geometry.CGPoint left;
		public Geometry.CGPoint right;
		public Geometry.CGPoint top;
		public Geometry.CGPoint bottom;
	}

	/// <summary>
	/// Catalogue item types ("itemType") as the iso dialogs compare them. Decorations (1), defence
	/// buildings (2) and income buildings (5) are the codes the market buys them by; VIP items are
	/// the vehicles (20), as kShopConfig counts them. The game's files give no code for the
	/// other three: they take codes the catalogue does not use, so no item matches them.
	/// </summary>
	public enum ISO_OBJECT_TYPES
	{
		ITEM_MONEY_DECORATION = 1,
		ITEM_DEFENCE_TOWER = 2,
		ITEM_MONEY_PROPERTY = 5,
		ITEM_VIP = 20,
		ITEM_BUILDING = 101,
		ITEM_FOR_ARMY_DEFENCE_DEPENDENCY = 102,
		ITEM_ATTACK_BASE = 103
	}

	public enum ISO_CONSTANTS
	{
		SECONDS_PER_DAY = 86400
	}

	/// <summary>
	/// Modes of the iso dialog: none, placing a new object, editing a placed one, or its info.
	/// </summary>
	public enum ISO_DLG_TYPES
	{
		ISO_DLG_NONE,
		ISO_DLG_ADD,
		ISO_DLG_EDIT,
		ISO_DLG_INFO
	}
}
