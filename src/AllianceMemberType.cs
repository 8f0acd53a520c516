/// <summary>
/// Sender filter of the alliance message goal.
/// </summary>
public enum AllianceMemberType
{
	Any
}
