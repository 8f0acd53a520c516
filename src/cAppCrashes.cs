/*
 * Turns the first exception Unity logs into an error report and a dialog, then halts the game
 * ticker.
 */
using UnityEngine;
using System;

public class cAppCrashes : Singleton<cAppCrashes> {

	/// <summary>
	/// Set on the first exception; nothing here clears it, so later exceptions are ignored.
	/// </summary>
	public static bool  isExceptionProcessed  = false;

	public void RegisterLogCallback(){
	
		Application.RegisterLogCallback( new Application.LogCallback(HandleLog));
	}
	
	public static void HandleLog(string logString, string stackTrace, LogType logType)
	{
		if(logType != LogType.Exception) 
			return;

		if(!isExceptionProcessed)
		{
			isExceptionProcessed = true;

			Singleton<SNSLoader>.Instance.Hide();

			// A JSON parse failure first reports the last server URL and response held by
			// cErrorHandler, then the exception itself.
			if (stackTrace.Contains( "fastJSON.JsonParser") )
			{
				Singleton<cErrorHandler>.Instance.LogError( Singleton<cErrorHandler>.Instance.errorUrl, Singleton<cErrorHandler>.Instance.errorResponse, kServer.ErrorType.C_InvalidJason.ToString());
			}		

			Singleton<cErrorHandler>.Instance.LogError( logString,  stackTrace, kServer.ErrorType.U_Exception.ToString());


            if (logString.Contains("IOException: Disk full"))
			{
				Singleton<cErrorDialog>.Instance.Show("KEY_OOPS","KEY_MEMORY_FULL",cErrorDialog.Action.Quit, string.Empty, false);
			}
			else
			{
				Singleton<cCrashDialog>.Instance.Show("KEY_UNITY_CRASH");			
			}			
			
			// Marks the connection as failed and stops cGameTick's per-second work.
			Singleton<cErrorHandler>.Instance.connectionError = true;
			Singleton<cData>.Instance.GameData.StartGameTicker = false;

		}
	}
	
}
