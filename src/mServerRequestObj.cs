using System.Collections.Generic;

/// <summary>
/// One queued request of cServer or cServerChatQueue: where it goes, what it sends and whom to call
/// back. A GET sends only the url; a POST sends postValueDict (isPostRequest); a JSON request sends
/// postString (isJasonString).
/// </summary>
public class mServerRequestObj
{
	/// <summary>
	/// The full address: the server's address followed by the request's path.
	/// </summary>
	public string url;
	public cServer.CallBackSuccessDelegate callBackSuccess;
	public cServer.CallBackErrorDelegate callBackError;
	public Dictionary<string, string> postValueDict;
	public string postString;
	public bool isPostRequest;
	public bool isJasonString;

	/// <summary>
	/// Gets/Sets the kind of request; the start requests (RD, EC) are treated apart.
	/// </summary>
	public kServer.REQUEST_TYPE RequestType { get; set; }

	/// <summary>
	/// Gets/Sets whether this is a retry of a failed request.
	/// </summary>
	public bool IsRetryRequest { get; set; }
}
