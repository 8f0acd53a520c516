//
//  cHouseKeepingServer.cs

using UnityEngine;

using STYLE_ID = System.String;
using UNLOCK_TYPE = System.Int32;
using ORDER = System.Int32;
using STAT_NAME = System.String;
using STAT_VALUE = System.Int64;
using RARE_QTY = System.Int32;
using KEY_ID = System.String;
using VALUE = System.String;
using TEXT = System.String;

public class cHouseKeepingServer : Singleton<cHouseKeepingServer> 
{
	
	public void HouseKeeping()
	{
		// The URL is the helper's server base plus "hk/f/", and uid is the only parameter.
		string url = Singleton<cServerHelper>.Instance.GetServerUrl() + "hk/f/";
		
		System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
		parameters.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
		
		ExecuteRequest(url,parameters);
	}

	public void ExecuteRequest(string url, System.Collections.Generic.Dictionary<string, string> postValueDict)
	{
		// The same dictionary is encoded as the POST body and also handed to
		// ServerRequiredParameters to build the final URL, with headers taken from GetHeader.
		byte[] paramBytes = Singleton<cServerHelper>.Instance.GetPostValueBytes(postValueDict);
		System.Collections.Generic.Dictionary<string, string> headerDict = Singleton<cServerHelper>.Instance.GetHeader();
		// A WWW given body bytes sends a POST and starts on construction; nothing here keeps or
		// reads the response.
		WWW www = new WWW(Singleton<cServerHelper>.Instance.ServerRequiredParameters(url,postValueDict),paramBytes,headerDict);
		return;
	}	
}
