/// <summary>
/// What a generic UI goal counts ("targetValue" of the goal item). The code is not in the game's
/// files; the shipped catalogue uses this one.
/// </summary>
public enum UIGenericSubType
{
	MagicGems = 1
}
