/// <summary>
/// Server request kinds, error kinds and message types shared by the server classes.
/// </summary>
public class kServer
{
	/// <summary>
	/// RD and EC are the start requests; the poller and the rest are queued like any other.
	/// </summary>
	public enum REQUEST_TYPE
	{
		None,
		RD,
		EC,
		Poller
	}

	public enum SERVER_ERROR
	{
		RequestTimeOut,
		InvalidJson,
		InvalidSignature,
		InvalidDictionary,
		InternetError,
		InvalidDeviceId,
		InvalidSessionId,
		InvalidUser,
		ServerDown
	}

	/// <summary>
	/// Logged with each error: C_ from the client's checks, S_ from the server's codes, U_ for crashes.
	/// </summary>
	public enum ErrorType
	{
		C_WWWIsNull,
		C_HttpError,
		C_TextNull,
		C_HashError,
		C_InvalidJason,
		S_HashError,
		S_InvalidSession,
		S_InvalidDevice,
		S_InvalidUser,
		S_SmartError,
		S_UserBanned,
		S_ServerOffline,
		S_NotEnoughMoney,
		C_InvalidTransaction,
		C_DownloadImageError,
		U_Exception
	}

	public enum MESSAGE_TYPE
	{
		NEW,
		PM,
		ALLIANCE_JOIN_REQUEST
	}

	/// <summary>
	/// Message type of an alliance join request: the type mMessage and cSocialMessageView read the
	/// request's player statistics for. The other system message types are "8" to "15".
	/// </summary>
	public const string GSV_PM_GUILD_JOIN_REQUEST = "7";
}
