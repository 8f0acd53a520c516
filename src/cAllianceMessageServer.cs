/*
 * Sends alliance messages to the server. PrivateMessageMember and MessageAll each build a form of
 * string fields that includes the player's unique id, then post it through cServer with private
 * success and error callbacks. Those callbacks inspect the response and report back to
 * cAllianceMessageDialog, which hides the loader and closes the dialog.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class cAllianceMessageServer : Singleton<cAllianceMessageServer>
{
	private const string SEND_MESSAGE_URL				= "pm/send_pm";
	private const string SEND_MESSAGE_ALL_URL			= "guild_manage/announce";
	
	protected cAllianceMessageServer()	{}
	
	public void PrivateMessageMember(string receiverName, string messageType, string subject, string messageText)
	{
		string url = SEND_MESSAGE_URL;
		Dictionary<string, string>	dict = new Dictionary<string, string>();
		dict.Add("msg", messageText);
		dict.Add("subject", subject);
		dict.Add("type", messageType);
		dict.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
		dict.Add("uname", receiverName);
		// A successful reply goes to PMComplete, which still inspects error keys in the response;
		// a failed request goes to PMError.
		Singleton<cServer>.Instance.SendPostRequest(url, dict, PMComplete, PMError, kServer.REQUEST_TYPE.None, false);
	}
	
	public void MessageAll(string message, string subject)
	{		
		string url = SEND_MESSAGE_ALL_URL;
		Dictionary<string, string>	dict = new Dictionary<string, string>();
		dict.Add("message", message);
		dict.Add("subject", subject);		
		dict.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);		
		Singleton<cServer>.Instance.SendPostRequest(url, dict, MessageAllComplete, MessageAllError, kServer.REQUEST_TYPE.None, false);
	}
	
	/// <summary>
	/// When the error code is "5004", the method returns with the loader still shown and the dialog
	/// still open. A code of "5002" under the spam key or the player-name key hides the loader and
	/// shows its own dialog, with the message dialog left open.
	/// </summary>
	private void PMComplete(Dictionary<string, object> resDict)
	{
		string errorCode = GetStringForKey("i8", resDict);
		string errorCodeSpam = GetStringForKey("i437", resDict);
		string errorCodePlayerName = GetStringForKey("i266", resDict);
		
		// The checks run in this order and the first match returns, so a reply with 5002 under
		// both the spam key and the player-name key shows only the spam dialog.
		if(errorCode != null && errorCode.Equals("5004"))
		{
			return;
		}
		
		if(errorCodeSpam != null && errorCodeSpam.Equals("5002"))
		{
			Singleton<SNSLoader>.Instance.Hide();
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_PLEASE_DONT_SPAM", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		
		if(errorCodePlayerName != null && errorCodePlayerName.Equals("5002"))
		{
			Singleton<SNSLoader>.Instance.Hide();
			Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_INVALID_PLAYER_NAME", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		
		Singleton<cAllianceMessageDialog>.Instance.PMComplete();
	}
	
	private void MessageAllComplete(Dictionary<string, object> resDict)
	{
		// The dialog is notified before the alliance-message goal is updated.
		Singleton<cAllianceMessageDialog>.Instance.MessageAllComplete();

        //Goal Alliance Message
        Singleton<cGoalsUpdate>.Instance.Update_GOAL_GUILD_MSG();
	}

	private void PMError()
	{
		Singleton<cAllianceMessageDialog>.Instance.MessageCatchAllError();
	}   
	
	private void MessageAllError()
	{
		Singleton<cAllianceMessageDialog>.Instance.MessageCatchAllError();
	}   
	
	/// <summary>
	/// Returns null for a missing key, so the null checks in PMComplete treat an absent code as no
	/// error.
	/// </summary>
	private string GetStringForKey(string key, Dictionary<string, object> dict)
	{
		if(dict.ContainsKey(key))
			return GenericHelper.GetString(key, dict);

		return null;
	}
}
