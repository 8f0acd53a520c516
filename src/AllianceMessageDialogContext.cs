/// <summary>
/// What the alliance message dialog is open for.
/// </summary>
public enum AllianceMessageDialogContext
{
	Closed,
	JoinAlliance,
	MessageAllMembers,
	PrivateMessageMember
}
