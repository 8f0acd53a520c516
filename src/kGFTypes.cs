/// <summary>
/// The iso constants (kIso.ISO_OBJECT_TYPES through inheritance) and the operations the server
/// reports as applied to an object (mIsoObjectExt.OpsAppliedType).
/// </summary>
public class kGFTypes : kIso
{
	/// <summary>
	/// mIsoObjectExt lists 0 = none and 1 to 3 for combat operations; the game's files give no
	/// code for collect and repair, which take the next two.
	/// </summary>
	public enum OpsApplied
	{
		NONE = 0,
		COLLECT = 4,
		REPAIR = 5
	}
}
