/// <summary>
/// Game-wide constant values.
/// </summary>
public class GameConstants
{
	/// <summary>
	/// The crop id of a plot with no crop, as cFarming and mIsoObjectExt use it.
	/// </summary>
	public const string NOTGROWABLECROP = "5010";
}
