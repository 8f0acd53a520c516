/*
 * Sends the inbox's server requests through the cServer singleton: clearing messages up to a given
 * id, sending a private message, and accepting or rejecting an alliance join request. Each request
 * is paired with a success and an error callback. Send, accept and reject show the SNSLoader
 * before the request and hide it in both of their callbacks, and every error callback shows the
 * same localized dialog. Success callbacks act only when the response's i8 value equals "5005",
 * and then hand the response to cInbox. Accept and reject tie the reply back to a message through
 * a transaction id sent as tran_id and read back from i55.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class cInboxServer : Singleton<cInboxServer> {

	protected cInboxServer () {}
	
	// URL
	const string CLEAR_MESSAGES_URL_STRING = "pm/clear/";
	const string SEND_MESSAGE_URL_STRING = "pm/send_pm";
	const string ACCEPT_ALLIANCE_JOIN_REQUEST_URL_STRING = "guild_requests/accept";
	const string REJECT_ALLIANCE_JOIN_REQUEST_URL_STRING = "guild_requests/reject";

	#region Clear Messages
	/// <summary>
	/// Builds a GET path from the player's UniqueId and latestMsgId, e.g. UniqueId "u1" and
	/// latestMsgId "42" give "pm/clear/u1/42"; no loader is shown for this request.
	/// </summary>
	public void ClearMessages (string latestMsgId) {
		string urlString = CLEAR_MESSAGES_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + latestMsgId;
		
		Singleton<cServer>.Instance.SendGetRequest(
			urlString,
			new cServer.CallBackSuccessDelegate(ClearMessagesComplete), 
			new cServer.CallBackErrorDelegate(ClearMessagesFailed),
			kServer.REQUEST_TYPE.None
		);
	}
		
	public void ClearMessagesComplete (Dictionary<string, object> responseDict) {
		string responseType = GenericHelper.GetString("i8", responseDict);
	}

	/// <summary>
	/// There is no loader to hide here, since ClearMessages never shows one.
	/// </summary>
	public void ClearMessagesFailed () {
		Singleton<cCommonDialog>.Instance.Show(Singleton<cLocale>.Instance.GetString("KEY_INVALID_TRANSACTION"), "Problems in the Inbox?", cCommonDialog.dialogButtonType.Ok, null);
	}
	#endregion

	#region Send Message
	/// <summary>
	/// Posts the message as form parameters, with the sender's UniqueId under uid and the recipient
	/// under uname; the loader shown here stays up until one of the two callbacks below hides it.
	/// </summary>
	public void SendMessage (string username, string subject, string message, string type) {
		Singleton<SNSLoader>.Instance.Show();
		
		// set up request data
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("msg", message);
		parameters.Add("subject", subject);
		parameters.Add("type", type);
		parameters.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
		parameters.Add("uname", username);
		
		string urlString = SEND_MESSAGE_URL_STRING;
		
		Singleton<cServer>.Instance.SendPostRequest(
			urlString, 
			parameters,
			new cServer.CallBackSuccessDelegate(SendMessageSuccessCallback), 
			new cServer.CallBackErrorDelegate(SendMessageFailureCallback),
			kServer.REQUEST_TYPE.None
		);
	}
	
	/// <summary>
	/// Hides the loader first so it goes away even when the response is ignored; only an i8 of
	/// "5005" reaches cInbox.MessageSent, and any other value leaves the inbox untouched.
	/// </summary>
	public void SendMessageSuccessCallback (Dictionary<string, object> responseDict) {
		Singleton<SNSLoader>.Instance.Hide();
		string responseType = GenericHelper.GetString("i8", responseDict);
		
		if (responseType.Equals("5005")) {
			Singleton<cInbox>.Instance.MessageSent(responseDict);
		}
	}

	public void SendMessageFailureCallback () {
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cCommonDialog>.Instance.Show(Singleton<cLocale>.Instance.GetString("KEY_INVALID_TRANSACTION"), "Problems in the Inbox?", cCommonDialog.dialogButtonType.Ok, null);
	}
	#endregion

	#region Accept Alliance Request
	/// <summary>
	/// Wraps the message id in a transaction and sends that transaction's id as tran_id, so the
	/// success callback can find which message the reply belongs to.
	/// </summary>
	public void AcceptAllianceRequest (string username, string messageId) {
		Singleton<SNSLoader>.Instance.Show();
		
		mTransaction transaction = new mTransaction();
		// The new instance only serves to call PrepareMessageTransaction, and its return value
		// replaces it.
		transaction = transaction.PrepareMessageTransaction(messageId);
		
		// set up request data
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("requester_name", username);
		parameters.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
		parameters.Add("tran_id", transaction.TransactionID.ToString());
		
		string urlString = ACCEPT_ALLIANCE_JOIN_REQUEST_URL_STRING;
		
		Singleton<cServer>.Instance.SendPostRequest(
			urlString, 
			parameters,
			new cServer.CallBackSuccessDelegate(AcceptAllianceRequestSuccessCallback), 
			new cServer.CallBackErrorDelegate(AcceptAllianceRequestFailureCallback),
			kServer.REQUEST_TYPE.None
		);
	}
	
	/// <summary>
	/// Recovers the message id by reading the transaction id from i55 and looking it up in
	/// GameData.TransactionDict, so it relies on the transaction prepared in AcceptAllianceRequest
	/// being found there under that id.
	/// </summary>
	public void AcceptAllianceRequestSuccessCallback (Dictionary<string, object> responseDict) {
		Singleton<SNSLoader>.Instance.Hide();
		string responseType = GenericHelper.GetString("i8", responseDict);
		
		if (responseType.Equals("5005")) {
			mTransaction transaction = new mTransaction();
			int tranId = GenericHelper.GetInt("i55", responseDict);
			transaction = (mTransaction)GenericHelper.GetValue<int, object>(Singleton<cData>.Instance.GameData.TransactionDict, tranId);			
			Singleton<cInbox>.Instance.RequestAccepted(responseDict, transaction.MessageId);
		}
	}

	public void AcceptAllianceRequestFailureCallback () {
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cCommonDialog>.Instance.Show(Singleton<cLocale>.Instance.GetString("KEY_INVALID_TRANSACTION"), "Problems in the Inbox?", cCommonDialog.dialogButtonType.Ok, null);
	}
	#endregion

	#region Reject Alliance Request
	/// <summary>
	/// Same flow as AcceptAllianceRequest, differing only in the path and the callbacks.
	/// </summary>
	public void RejectAllianceRequest (string username, string messageId) {
		Singleton<SNSLoader>.Instance.Show();
		
		mTransaction transaction = new mTransaction();
		transaction = transaction.PrepareMessageTransaction(messageId);
		
		// set up request data
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("requester_name", username);
		parameters.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
		parameters.Add("tran_id", transaction.TransactionID.ToString());
		
		string urlString = REJECT_ALLIANCE_JOIN_REQUEST_URL_STRING;
		
		Singleton<cServer>.Instance.SendPostRequest(
			urlString, 
			parameters,
			new cServer.CallBackSuccessDelegate(RejectAllianceRequestSuccessCallback), 
			new cServer.CallBackErrorDelegate(RejectAllianceRequestFailureCallback),
			kServer.REQUEST_TYPE.None
		);
	}
	
	/// <summary>
	/// Mirrors the accept callback but ends in cInbox.RequestRejected, with the message id found
	/// through the same i55 transaction lookup.
	/// </summary>
	public void RejectAllianceRequestSuccessCallback (Dictionary<string, object> responseDict) {
		Singleton<SNSLoader>.Instance.Hide();
		string responseType = GenericHelper.GetString("i8", responseDict);
		
		if (responseType.Equals("5005")) {
			mTransaction transaction = new mTransaction();
			int tranId = GenericHelper.GetInt("i55", responseDict);
			transaction = (mTransaction)GenericHelper.GetValue<int, object>(Singleton<cData>.Instance.GameData.TransactionDict, tranId);			
			Singleton<cInbox>.Instance.RequestRejected(responseDict, transaction.MessageId);
		}
	}

	public void RejectAllianceRequestFailureCallback () {
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cCommonDialog>.Instance.Show(Singleton<cLocale>.Instance.GetString("KEY_INVALID_TRANSACTION"), "Problems in the Inbox?", cCommonDialog.dialogButtonType.Ok, null);
	}
	#endregion
}
