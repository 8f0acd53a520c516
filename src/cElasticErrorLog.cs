/*
 * Sends a client error report as an HTTP form POST. The target URL comes from the GAME_SERVER_URL
 * environment variable or a built-in default, and the game data's ElasticUrl replaces it once that
 * is loaded.
 */
using System.Collections;
using UnityEngine;
using GameServerCommunication;

public class cElasticErrorLog : Singleton<cElasticErrorLog>
{
	
	public void SendError(string logString, string stackTrace, string errorType)
	{
		// The path is appended without a separator, so the variable's value needs a trailing
		// slash.
		string elasticURL = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") != null ? System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") + "SNSGlobalClientErrors" : "http://errorlog.example:8888/SNSGlobalClientErrors";
		string playerName = string.Empty;
		string crashDump = string.Format("Stack Trace: {0}, {1}", logString, stackTrace);
		
        if (Singleton<cData>.Instance.GameData != null && Singleton<cData>.Instance.GameData.ElasticUrl != null)
        {
			elasticURL = Singleton<cData>.Instance.GameData.ElasticUrl; 
        }
        if (Singleton<cData>.Instance.PlayerData != null)
        {
			playerName = Singleton<cData>.Instance.PlayerData.PlayerName;      
        }
		
		WWWForm form = new WWWForm();
		form.AddField("UserID", SystemInfo.deviceUniqueIdentifier);
		form.AddField("UserName", playerName);
		form.AddField("OS", SystemInfo.operatingSystem);
		form.AddField("Platform", "GooglePlay");
		form.AddField("DeviceType", SystemInfo.deviceModel);
		form.AddField("ClientVersion", "1.0");
		form.AddField("ErrorCode", errorType);
		form.AddField("CrashDump", crashDump);
		
		// Constructing the WWW starts the POST; nothing here waits on it.
		WWW w = new WWW(elasticURL,form);
	}
}
