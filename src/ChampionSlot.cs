/// <summary>
/// The five champion slots, numbered as mHero.AssignChampion and the champion screens number them
/// (0 is the left guardian and 4 the right guardian).
/// </summary>
public enum ChampionSlot
{
	/// <summary>
	/// No particular slot, and the slot of a hero that is not a champion. -1, so a goal whose
	/// definition leaves "championType" out reads as Any.
	/// </summary>
	Any = -1,
	LeftGuardian = 0,
	LeftHand = 1,
	Leader = 2,
	RightHand = 3,
	RightGuardian = 4
}
