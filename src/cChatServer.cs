/*
 * Builds chat requests, hands them to the chat request queue, and routes each response either to
 * the chat singleton or to an error dialog. GetChatMessage does nothing while an earlier get is
 * still waiting for its callback. The guard flag is set when a request is queued and cleared by
 * either the completion or the failure callback. SendChatMessage shows the loading indicator
 * before queuing. Its success callback passes the response to the sent-message handler unless the
 * response carries the error code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class cChatServer : Singleton<cChatServer>
{
    /// <summary>
    /// True from queuing a get request until its completion or failure callback runs; while it is
    /// true, further get calls are dropped, not queued.
    /// </summary>
    private bool getMessageCallInProgress;

    protected cChatServer()
    {
    }

    private const string GETCHAT_URL_STRING = "chat/get_messages/";
    private const string SETCHAT_URL_STRING = "chat/set_message/";
    public void GetChatMessage(string channelId, bool firstCall)
    {
		if (getMessageCallInProgress) {
			return;
		}
        string openAllianceTab = firstCall ? "5002" : "5003";
		// Joins the prefix, the game's unique id, the channel and the first-call code, giving for
		// example chat/get_messages/<uid>/<channel>/5002 on a first call.
		string url = string.Concat (new string[]{ GETCHAT_URL_STRING, Singleton<cData>.Instance.GameData.UniqueId, "/", channelId, "/", openAllianceTab });
		getMessageCallInProgress = true;
        Singleton<cServerChatQueue>.Instance.addToGetChatMessageQueue(url, GetChatMessageComplete, GetChatMessageFailed);
    }
	
	public void GetChatMessageComplete(Dictionary<string,object> responseDict)
    {
		getMessageCallInProgress = false;
        string result = GenericHelper.GetString("i8", responseDict);
        // If the i8 value is 5004, an error dialog is shown and the messages are not processed;
        // any other value, or none, goes on to ProcessReceivedChatMessages.
        if (result != null && result.Equals("5004"))
        {
            Singleton<cCommonDialog>.Instance.Show(Singleton<cLocale>.Instance.GetString("KEY_INVALID_TRANSACTION"), Singleton<cLocale>.Instance.GetString("KEY_ENTER_VALID_AMMOUNT"), cCommonDialog.dialogButtonType.Ok, null);
            return;
        }
        Singleton<cChat>.Instance.ProcessReceivedChatMessages(responseDict);
    }
	
	public void GetChatMessageFailed()
	{
		getMessageCallInProgress = false;
        Singleton<cCommonDialog>.Instance.Show(Singleton<cLocale>.Instance.GetString("KEY_INVALID_TRANSACTION"), "Problems in the chat room? :P", 
			cCommonDialog.dialogButtonType.Ok, null);
	}

    public void SendChatMessage(string channelId, string message)
    {
		// The loader is shown before queuing, so the pending message appears in the list at once;
		// the full message is sent even though the loader shows only its first 10 characters.
		Singleton<cChat>.Instance.ShowLoading (message);
        Dictionary<string, string> sendDict = new Dictionary<string, string>();
        sendDict.Add("channel", channelId);
        sendDict.Add("msg", message);
        sendDict.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
        string sendURL = "chat/set_message";
        Singleton<cServerChatQueue>.Instance.addToSendChatMessageQueue(sendURL, sendDict, SendChatMessageSuccess, SendChatMessageFailed);
    }

    public void SendChatMessageSuccess(Dictionary<string, object> responseDict)
    {
        string result = GenericHelper.GetString("i8", responseDict);
        // Uses the same 5004 check as the get path before handing the response to
        // ProcessSentChatMessages.
        if (result != null && result.Equals("5004"))
        {
            Singleton<cCommonDialog>.Instance.Show(Singleton<cLocale>.Instance.GetString("KEY_INVALID_TRANSACTION"), Singleton<cLocale>.Instance.GetString("KEY_ENTER_VALID_AMMOUNT"), cCommonDialog.dialogButtonType.Ok, null);
            return;
        }
        Singleton<cChat>.Instance.ProcessSentChatMessages(responseDict);
    }

    /// <summary>
    /// On failure this hides the SNS loader and logs; it does not hide the chat loading indicator
    /// shown in SendChatMessage.
    /// </summary>
    public void SendChatMessageFailed()
    {
        Singleton<SNSLoader>.Instance.Hide();
        DebugUtility.Debug.Log("Awww shucks, chat send failed");
    }
}
