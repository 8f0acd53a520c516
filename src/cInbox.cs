/*
 * Keeps the in-game inbox's state and drives its screen. Private messages live in a dictionary
 * keyed by message id, attack news in a list, and "what's new" progress in a read counter. Server
 * replies come in through AddNewMessages, AddNews, MessageSent and the
 * RequestAccepted/RequestRejected handlers. These update the stores, apply alliance changes to
 * player data, save to cPlayerPrefs and rebuild the grid of the open tab. LoadMessages must run
 * before anything reads the stores, so the view and response paths call it first when
 * messagesLoaded is still false.
 */
using UnityEngine;
using DebugUtility;
using System;
using System.Collections;
using System.Collections.Generic;
using Debug = DebugUtility.Debug;

public class cInbox : Singleton<cInbox>
{
	protected cInbox(){} // Prevent direct instantiation

	/// <summary>
	/// Private messages keyed by MessageId; the values are mMessage objects stored as object, so
	/// every reader casts them back with "as mMessage".
	/// </summary>
	protected Dictionary<string, object> privateMsgDict = new Dictionary<string, object>() ;
	/// <summary>
	/// Attack news items, kept in newest-first order by SortOnTimestamp whenever the list is saved
	/// or loaded.
	/// </summary>
	protected List<mNews> currentNewsList = new List<mNews>() ;
	/// <summary>
	/// Unread private message count, recomputed from privateMsgDict on every load and save and
	/// shown on the inbox tab badge.
	/// </summary>
	protected int newMailCount;
	protected int unreadNewsCount;
	/// <summary>
	/// How many system news entries the player has already seen; the what's-new badge shows
	/// SystemsNewsCounter minus this value.
	/// </summary>
	protected int readSystemNewsCount;
	/// <summary>
	/// Highest message id from the latest batch received from the server; it is saved with the
	/// messages.
	/// </summary>
	protected string latestMsgTimeStamp;
	/// <summary>
	/// Holds the last composed message so that error dialogs after a failed send can reopen it via
	/// ShowDraftedMessage.
	/// </summary>
	protected mMessage draftedMessage;

	/// <summary>
	/// Id of the news cell whose revenge button started an attack; it is marked read once the
	/// attack goes ahead.
	/// </summary>
	private string scoutNewsCellId = null;

    /// <summary>
    /// Sender picked in IgnoreSender, kept between opening the yes/no dialog and its confirm
    /// callback.
    /// </summary>
    protected string userToIgnore = null;

	/// <summary>
	/// Message chosen for deletion, kept between showing the confirmation dialog and its callbacks.
	/// </summary>
	protected string messageIdToDelete = null;

	/// <summary>
	/// Set by LoadMessages so that the response handlers load stored data only once before merging
	/// in new items.
	/// </summary>
	protected bool messagesLoaded = false;
	public string LatestMsgTimeStamp { get{return latestMsgTimeStamp;} set{latestMsgTimeStamp = value;} }
    public mMessage DraftedMessage { get{return draftedMessage;} set{draftedMessage = value;} }

	protected enum InboxTab
	{
		None,
		Inbox,
		AttackNews,
		WhatsNew,
	}
	/// <summary>
	/// Which tab the grid is showing; the click handlers use it to skip rebuilding the tab that is
	/// already on screen.
	/// </summary>
	protected InboxTab currentTab;

	private bool isOpen;
	public bool IsOpen
	{
		get {return isOpen;}
		set
		{
			isOpen = value;
		}
	}
	//SORT THE LIST BASED ON MESSAGE ID - Time stamp when the message is sent
	public class SortBasedOnMsgId:IComparer
	{
		/// <summary>
		/// Sorts in descending order by passing y before x. For example, ids "200" and "100" put
		/// "200" first. The ids are compared as text, not as numbers.
		/// </summary>
		int IComparer.Compare(object x,object y)
		{
			mMessage xObj = x as mMessage;
			mMessage yObj = y as mMessage;
			return	new CaseInsensitiveComparer().Compare(yObj.MessageId,xObj.MessageId);
		}
	}
	//SORT THE LIST BASED ON TIMESTAMP
	public class SortBasedOnTimestamp:IComparer
	{
		/// <summary>
		/// Same descending trick as the message comparer, but applied to news timestamps, so the
		/// newest items come first.
		/// </summary>
		int IComparer.Compare(object x,object y)
		{
			mNews xObj = x as mNews;
			mNews yObj = y as mNews;
			return	new CaseInsensitiveComparer().Compare(yObj.Timestamp,xObj.Timestamp);
		}
	}

    /// <summary>
    /// Returns true for the alliance join request type and the fixed type codes that
    /// ProcessMessageTypes also treats as system messages. Other codes, including null-safe cases,
    /// are not handled here; a null msgType would throw on CompareTo.
    /// </summary>
    public bool isSystemMessage(string msgType)
    {
        if (msgType.CompareTo(kServer.GSV_PM_GUILD_JOIN_REQUEST) == 0
			|| msgType.CompareTo("9") == 0
            || msgType.CompareTo("8") == 0
            || msgType.CompareTo("10") == 0
			|| msgType.CompareTo("11") == 0
			|| msgType.CompareTo("12") == 0
			|| msgType.CompareTo("13") == 0
            || msgType.CompareTo("15") == 0)
        {
            return true;
        }
        return false;
    }
    //////////////////////////////////
    /// HANDLE VIEW
    //////////////////////////////////
	public void OpenView()
	{
		Singleton<cInboxView>.Instance.Open();
		LoadMessages();
		Singleton<cHUD>.Instance.DisableHud();
		Singleton<cIso>.Instance.isUIOpen = true;
		ShowInboxList();
		IsOpen = true;
	}
	public void CloseView()
	{
		Singleton<cInboxView>.Instance.Close();
		IsOpen = false;
		Singleton<cHUD>.Instance.UpdateNewsCountNotification();
		draftedMessage = null;
		Singleton<cIso>.Instance.isUIOpen = false;
		Singleton<cHUD>.Instance.EnableHud();
		GenericHelper.FreeMemory();
	}
	public void showNoNews()
	{
		Singleton<cInboxView>.Instance.InboxRef.noNewsBgImg.gameObject.SetActive(true);
		Singleton<cInboxView>.Instance.InboxRef.noNewsIconImg.gameObject.SetActive(true);
		Singleton<cInboxView>.Instance.InboxRef.noNewsIconImg.spriteName="noRaids";
		Singleton<cInboxView>.Instance.InboxRef.noNewsLbl.gameObject.SetActive(true);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NO_NEWS", Singleton<cInboxView>.Instance.InboxRef.noNewsLbl);
	}
	public void showNoMessages()
	{
		Singleton<cInboxView>.Instance.InboxRef.noNewsBgImg.gameObject.SetActive(true);
		Singleton<cInboxView>.Instance.InboxRef.noNewsIconImg.gameObject.SetActive(true);
		Singleton<cInboxView>.Instance.InboxRef.noNewsIconImg.spriteName="envelope";
		Singleton<cInboxView>.Instance.InboxRef.noNewsLbl.gameObject.SetActive(true);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NO_MESSAGES", Singleton<cInboxView>.Instance.InboxRef.noNewsLbl);
	}

	public void ShowNewsListClicked()
	{
		if(currentTab == InboxTab.AttackNews)
		{
			return;
		}

		ShowNewsList();
	}

	public void ShowWhatsNewClicked()
	{
		if(currentTab == InboxTab.WhatsNew)
		{
			return;
		}

		ShowWhatsNew();
	}

	public void ShowInboxListClicked()
	{
		if(currentTab == InboxTab.Inbox)
		{
			return;
		}

		ShowInboxList();
	}

	public void ShowNewsList(bool resetScroll=true)
	{
		WebView.CloseWebView();

		ClearDisplay();

		// The placeholder appears on top of an empty grid; the loop below simply adds nothing.
		if(currentNewsList.Count == 0)
		{
			showNoNews();
		}

		currentTab = InboxTab.AttackNews;

		SetTabImages();

		SetNewsUnreadCount(0);

		Singleton<cInboxView>.Instance.InboxRef.newsGrid.cellHeight = 150;

		foreach(mNews listItem in currentNewsList)
		{
			Singleton<cInboxView>.Instance.CreateNewsCell(listItem);
		}

		if(resetScroll)
		{
			ResetScrollDisplay();		
		}
	}

	public void ShowWhatsNew()
	{
		ClearDisplay();

		currentTab = InboxTab.WhatsNew;

		SetSystemNewsReadCount(Singleton<cData>.Instance.GameData.SystemsNewsCounter);

		SetTabImages();

		SaveSystemNewsData();

		Singleton<cInboxView>.Instance.ShowWhatsNewWebView();
	}

	public void ShowInboxList(bool resetScroll = true)
	{
		WebView.CloseWebView();

		ClearDisplay();
		if(privateMsgDict.Count == 0)
		{
			showNoMessages();
		}

		currentTab = InboxTab.Inbox;

		SetTabImages();
        
		Singleton<cInboxView>.Instance.InboxRef.newsGrid.cellHeight = 105;

		List<mMessage> sortedInboxList = GenericHelper.SortOnMessageId(privateMsgDict);

		foreach(mMessage messageItem in sortedInboxList)
		{
			Debug.Log("messageItem.timestamp "+messageItem.Timestamp);
			Singleton<cInboxView>.Instance.CreateInboxCell(messageItem);
		}

		if(resetScroll)
		{
			ResetScrollDisplay();		
		}
	}

	public void SetTabImages()
	{
            Singleton<cInboxView>.Instance.InboxRef.inboxTabImg.GetComponent<UIButton>().normalSprite = "normalTab" ;
            Singleton<cInboxView>.Instance.InboxRef.inboxTabLbl.GetComponent<UILabel>().color = new Color(1f,1f,1f,1f) ;
            Singleton<cInboxView>.Instance.InboxRef.inboxTabLbl.GetComponent<UIButton>().defaultColor = new Color(1f,1f,1f,1f) ;

		    Singleton<cInboxView>.Instance.InboxRef.newsTabImg.GetComponent<UIButton>().normalSprite = "normalTab" ;
		    Singleton<cInboxView>.Instance.InboxRef.newsTabLbl.GetComponent<UILabel>().color = new Color(1f,1f,1f,1f) ;
		    Singleton<cInboxView>.Instance.InboxRef.newsTabLbl.GetComponent<UIButton>().defaultColor = new Color(1f,1f,1f,1f) ;

            Singleton<cInboxView>.Instance.InboxRef.whatsNewTabImg.GetComponent<UIButton>().normalSprite = "normalTab" ;
		    Singleton<cInboxView>.Instance.InboxRef.whatsNewLbl.GetComponent<UILabel>().color = new Color(1f,1f,1f,1f) ;
		    Singleton<cInboxView>.Instance.InboxRef.whatsNewLbl.GetComponent<UIButton>().defaultColor = new Color(1f,1f,1f,1f) ;
		
		if(currentTab == InboxTab.Inbox)
		{
		    Singleton<cInboxView>.Instance.InboxRef.inboxTabImg.GetComponent<UIButton>().normalSprite = "selectedTab" ;
		    Singleton<cInboxView>.Instance.InboxRef.inboxTabLbl.GetComponent<UILabel>().color = GenericHelper.GetSelectedTabTextColor() ;
		    Singleton<cInboxView>.Instance.InboxRef.inboxTabLbl.GetComponent<UIButton>().defaultColor = GenericHelper.GetSelectedTabTextColor() ;
		}
		else if(currentTab == InboxTab.AttackNews)
		{
		    Singleton<cInboxView>.Instance.InboxRef.newsTabImg.GetComponent<UIButton>().normalSprite = "selectedTab" ;
		    Singleton<cInboxView>.Instance.InboxRef.newsTabLbl.GetComponent<UILabel>().color = GenericHelper.GetSelectedTabTextColor() ;
		    Singleton<cInboxView>.Instance.InboxRef.newsTabLbl.GetComponent<UIButton>().defaultColor = GenericHelper.GetSelectedTabTextColor() ;
		}
        else
        {
            Singleton<cInboxView>.Instance.InboxRef.whatsNewTabImg.GetComponent<UIButton>().normalSprite = "selectedTab" ;
		    Singleton<cInboxView>.Instance.InboxRef.whatsNewLbl.GetComponent<UILabel>().color = GenericHelper.GetSelectedTabTextColor() ;
		    Singleton<cInboxView>.Instance.InboxRef.whatsNewLbl.GetComponent<UIButton>().defaultColor = GenericHelper.GetSelectedTabTextColor() ;
        }
        // Every tab switch also refreshes the what's-new badge.
        DisplayUnreadSystemNewsTab();
	}

	public void ClearDisplay()
	{
		List<Transform> childList = Singleton<cInboxView>.Instance.InboxRef.newsGrid.GetComponent<UIGrid>().GetChildList();
		foreach(Transform item in childList)
		{
			GameObject.Destroy(item.gameObject);
		}
		ResetScrollDisplay();

		Singleton<cInboxView>.Instance.InboxRef.noNewsBgImg.gameObject.SetActive(false);
		Singleton<cInboxView>.Instance.InboxRef.noNewsIconImg.gameObject.SetActive(false);
		Singleton<cInboxView>.Instance.InboxRef.noNewsLbl.gameObject.SetActive(false);

		Singleton<cInboxView>.Instance.CloseWhatsNewWebView();
	}

	public void ResetScrollDisplay()
	{
		Singleton<cInboxView>.Instance.InboxRef.newsGrid.repositionNow = true;	
		Singleton<cInboxView>.Instance.InboxRef.newsScroll.ResetPosition();
	}

	//////////////////////////////////
    /// SERVER MESSAGE HANDLING - SENDING STUFF PART
    //////////////////////////////////
	public void ShowMessage(string messageId)
	{
		mMessage selectedMessage = SetMessageReadInList(messageId);

		SaveMessagePlist();

		Singleton<cInboxView>.Instance.ShowMessageRead(messageId);

		if(selectedMessage.Type == kServer.GSV_PM_GUILD_JOIN_REQUEST)
		{
			Singleton<cSocialMessageView>.Instance.Open(kServer.MESSAGE_TYPE.ALLIANCE_JOIN_REQUEST);
		}
		else
		{
			Singleton<cSocialMessageView>.Instance.Open(kServer.MESSAGE_TYPE.PM);
		}

		Singleton<cSocialMessageView>.Instance.DisplaySocialMessage(selectedMessage);
	}

	/// <summary>
	/// Only stores the id here; the deletion itself runs from the dialog's yes callback.
	/// </summary>
	public void ShowDeleteConfirmationMessage(rSocialMessage refItem)
	{
		messageIdToDelete = refItem.messageId;
		Singleton<cYesNoDialog>.Instance.Show("KEY_CONFIRMATION", "KEY_DELETE_CONFIRM", "KEY_YES", "KEY_NO", DeleteConfirmClicked, DeleteNotConfirmed);
	}

   	public void DeleteConfirmClicked()
    {
		if(messageIdToDelete != null)
		{
	        Singleton<cInbox>.Instance.DeleteMessage(messageIdToDelete);				
		}
    }

	public void DeleteNotConfirmed()
    {
		messageIdToDelete = null;
    }

	public void DeleteMessage(string messageId)
	{
		RemoveMessageFromList(messageId);
		SaveMessagePlist();
		Singleton<cInboxView>.Instance.RemoveMessage(messageId);
		ResetScrollDisplay();

		if(privateMsgDict.Count == 0)
		{
			showNoMessages();
		}
	}

	public void DeletePreviousJoinMessage(string username)
	{
		foreach(KeyValuePair<string, object> pair in privateMsgDict)
		{
            mMessage value = pair.Value as mMessage;		
			Debug.Log("newM.Username "+value.Username+" username "+username);
    		Debug.Log("newM.Type "+value.Type+" kServer.GSV_PM_GUILD_JOIN_REQUEST "+kServer.GSV_PM_GUILD_JOIN_REQUEST);
			if(value.Username.CompareTo(username) == 0 && value.Type.CompareTo(kServer.GSV_PM_GUILD_JOIN_REQUEST) == 0)
			{
				RemoveMessageFromList(value.MessageId);
				return;
			}
		}
	}

	public void ReplyToMessage(string messageId)
	{
		// Copies the recipient and subject from the stored message before closing the message view
		// and opening a new-message view filled with them.
		mMessage selectedMessage = GenericHelper.GetValue<string, object>(privateMsgDict, messageId) as mMessage;

		string usernameToSend = selectedMessage.Username;
		string subjectToSend = selectedMessage.Subject;

		CloseMessageDisplay();

		Singleton<cSocialMessageView>.Instance.Open(kServer.MESSAGE_TYPE.NEW);
		bool isReply = true;

		Singleton<cSocialMessageView>.Instance.DisplayNewMessage(isReply, usernameToSend, subjectToSend, string.Empty);
	}

	public void NewMessage(string username="")
	{
		WebView.CloseWebView();
		Singleton<cSocialMessageView>.Instance.Open(kServer.MESSAGE_TYPE.NEW);
		bool isReply = false;
		Singleton<cSocialMessageView>.Instance.DisplayNewMessage(isReply, username, string.Empty, string.Empty);
	}

	public void ShowDraftedMessage()
	{
        Singleton<cSocialMessageView>.Instance.Open(kServer.MESSAGE_TYPE.NEW);
		bool isReply = false;
		if(draftedMessage != null)
		{
			Singleton<cSocialMessageView>.Instance.DisplayNewMessage(isReply, draftedMessage.Username, draftedMessage.Subject, draftedMessage.Message);
		}
		else
		{
			Singleton<cSocialMessageView>.Instance.DisplayNewMessage(isReply, string.Empty, string.Empty, string.Empty);
		}
	}

	/// <summary>
	/// Clearing the draft only here, on success, keeps it available to the error paths in
	/// MessageSent.
	/// </summary>
	public void ShowMessageSentDialog()
	{
		Singleton<cMessageSentView>.Instance.Open();
		draftedMessage = null;
	}

	public void UpdateCharCount(rSocialMessageDisplay refItem)
	{
		Singleton<cSocialMessageView>.Instance.UpdateCharCount();
	}

	/// <summary>
	/// Looks up the sender name by the message id held in the display and asks the server to
	/// accept; the reply comes back to RequestAccepted.
	/// </summary>
	public void AcceptJoinRequest(rSocialMessageDisplay refItem)
	{
		mMessage receiverM = GenericHelper.GetValue<string, object>(privateMsgDict, refItem.messageId) as mMessage;
		string fromNameToSend = receiverM.Username;

		Singleton<cInboxServer>.Instance.AcceptAllianceRequest(fromNameToSend, refItem.messageId);
	}

	public void RequestAccepted(Dictionary<string, object> responseDict, string messageId)
	{
		CloseMessageDisplay();

		string resultErrorCode = GenericHelper.GetString("i8", responseDict);
		if(resultErrorCode != null && resultErrorCode == "5004")
		{
			return;
		}

		string errorCode = GenericHelper.GetString("i506", responseDict);
		if(errorCode != null && errorCode == "5002")
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_ALREADY_MEMBER", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		string errorCode2 = GenericHelper.GetString("i517", responseDict);
		if(errorCode2 != null && errorCode2 == "5002")
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_ALLIANCE_FULL", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		string errorCode3 = GenericHelper.GetString("i523", responseDict);
		if(errorCode3 != null && errorCode3 == "5002")
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_REQUEST_CANCELLED", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		string errorCode4 = GenericHelper.GetString("i503", responseDict);
		if(errorCode4 != null && errorCode4 == "5002")
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_PERMISSION_FAILED", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		string errorCode5 = GenericHelper.GetString("i499", responseDict);
		if(errorCode5 != null && errorCode5 == "5003")
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_PERMISSION_FAILED", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		string errorCode6 = GenericHelper.GetString("i497", responseDict);
		if(errorCode6 != null && errorCode6 == "5003")
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_ALLIANCE_DOES_NOT_EXIST", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		if(errorCode6 != null )
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_REQUEST_ACCEPTED", cCommonDialog.dialogButtonType.Ok, null);
			DeleteMessage(messageId);
			return;
		}
	}

	public void RejectJoinRequest(rSocialMessageDisplay refItem)
	{
		mMessage receiverM = GenericHelper.GetValue<string, object>(privateMsgDict, refItem.messageId) as mMessage;
		string fromNameToSend = receiverM.Username;

		Singleton<cInboxServer>.Instance.RejectAllianceRequest(fromNameToSend, refItem.messageId);
	}

	public void RequestRejected(Dictionary<string, object> responseDict, string messageId)
	{
		CloseMessageDisplay();

		string resultErrorCode = GenericHelper.GetString("i8", responseDict);
		if(resultErrorCode != null && resultErrorCode == "5004")
		{
			return;
		}

		string errorCode = GenericHelper.GetString("i506", responseDict);
		if(errorCode != null && errorCode == "5002")
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_ALREADY_MEMBER", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		string errorCode2 = GenericHelper.GetString("i523", responseDict);
		if(errorCode2 != null && errorCode2 == "5002")
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_REQUEST_CANCELLED", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		string errorCode3 = GenericHelper.GetString("i503", responseDict);
		if(errorCode3 != null && errorCode3 == "5002")
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_PERMISSION_FAILED", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		string errorCode4 = GenericHelper.GetString("i499", responseDict);
		if(errorCode4 != null && errorCode4 == "5003")
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_PERMISSION_FAILED", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_REQUEST_REJECTED", cCommonDialog.dialogButtonType.Ok, null);

		DeleteMessage(messageId);
	}

    /// <summary>
    /// The name is taken from the display label's text, not from the stored message.
    /// </summary>
    public void IgnoreSender(rSocialMessageDisplay refItem)
	{
		userToIgnore = refItem.receivedFromNameLbl.text;

		string confirmationString = GenericHelper.FormatIgnoreConfirmationString(userToIgnore);

		Singleton<cYesNoDialog>.Instance.ShowText("KEY_CONFIRMATION", confirmationString, "KEY_YES_CAPITALIZED", "KEY_NO_CAPITALIZED", IgnoreConfirmClicked, IgnoreNotConfirmed);
	}

   	public void IgnoreConfirmClicked()
    {
		if(userToIgnore != null)
		{
			string userToIgnoreString = userToIgnore;
			bool success = Singleton<cData>.Instance.GameData.AddPlayerToIgnoredPlayersList(userToIgnoreString);
			if(success)
			{
				Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_USER_IGNORED", cCommonDialog.dialogButtonType.Ok, null);
			}
			CloseMessageDisplay();
		}
    }

	public void IgnoreNotConfirmed()
    {
		userToIgnore = null;
    }

	/// <summary>
	/// Recipient and display held while the unignore dialog is open; both callbacks clear them.
	/// </summary>
	private string tempRecepientName;
	private rSocialMessageDisplay tempRefFile;

	private void ShowUnignoreAndSendDialog(rSocialMessageDisplay refFile, string playerName)
	{
		tempRecepientName = playerName;
		tempRefFile = refFile;
		Singleton<cYesNoDialog>.Instance.Show("KEY_SORRY", "KEY_MESSAGING_IGNORED_PLAYER", "KEY_UNIGNORE_AND_SEND", "KEY_CANCEL", UnignoreAndSendMessage, CancelSendMessageToIgnoredPlayer);
	}

	public void UnignoreAndSendMessage()
	{
		if(Singleton<cData>.Instance.GameData.RemovePlayerFromIgnoredPlayersList(tempRecepientName))
		{
			SendMessage(tempRefFile);
		}
		tempRecepientName = null;
		tempRefFile = null;
	}

	public void CancelSendMessageToIgnoredPlayer()
	{
		tempRecepientName = null;
		tempRefFile = null;
	}

	public void SendMessage(rSocialMessageDisplay socialMessageRef)
	{
        string toNameToSend = socialMessageRef.newToNameLbl.text;

		if(Singleton<cData>.Instance.GameData.IsPlayerIgnored(toNameToSend))
		{
			ShowUnignoreAndSendDialog(socialMessageRef, toNameToSend);
			return;
		}

		string subjectToSend = socialMessageRef.newSubjectContentLbl.text;
		string messageToSend = socialMessageRef.newMessageContentLbl.text;

		if(messageToSend == socialMessageRef.newMessageContentLbl.GetComponent<UIInput>().defaultText)
		{
			return;
		}

		draftedMessage = null;
		draftedMessage = new mMessage();
		draftedMessage.Username = toNameToSend;
		draftedMessage.Subject = subjectToSend;
		draftedMessage.Message = messageToSend;

		Singleton<cInboxServer>.Instance.SendMessage(toNameToSend, subjectToSend, messageToSend, "1");
	}

	public void CloseMessageDisplay()
	{
		Singleton<cSocialMessageView>.Instance.Close();
	}

	public void CloseMessageSentDisplay()
	{
		Singleton<cMessageSentView>.Instance.Close();
	}

	//////////////////////////////////
    /// RESPONSE HANDLING PART
    //////////////////////////////////
	public void AddNewMessages(Dictionary<string, object> receivedPrivateMessages)
	{
        if(messagesLoaded == false)
        {
            LoadMessages();
        }

        string newLatestMsgTimestamp = null;

		foreach (KeyValuePair<string, object> newMessages in receivedPrivateMessages)
		{
			string messageId = newMessages.Key;
			Dictionary<string, object> value = newMessages.Value as Dictionary<string, object>;

            value.Add("i780", newMessages.Key);

			string msgType = GenericHelper.GetString("i435", value);
            string msgSender = GenericHelper.GetString("i31", value);

		    // Entries without a type code are skipped before they can count toward the latest id.
		    if(msgType == null)
		    {
			    //Error parsing message
			    continue ;
		    }

            bool isSystemMsg = ProcessMessageTypes(msgType, value);

            if(newLatestMsgTimestamp == null)
            {
                newLatestMsgTimestamp = messageId;
            }
            else if(newLatestMsgTimestamp.CompareTo(messageId) == -1)
            {
                newLatestMsgTimestamp = messageId;
            }

            bool playerIsIgnored = Singleton<cData>.Instance.GameData.IsPlayerIgnored(msgSender);

            if(isSystemMsg)
            {
                playerIsIgnored = false;
            }

            if(msgSender != Singleton<cData>.Instance.PlayerData.PlayerName && !playerIsIgnored)
            {
                mMessage message = new mMessage(value, false);
                privateMsgDict.Add(message.MessageId, message);
            }
		}
        
        // A non-null value means at least one typed entry arrived, so the notification sound plays
        // and the stored latest id moves forward.
        if(newLatestMsgTimestamp != null)
        {
            Singleton<cAudio>.Instance.PlaySfxNotification();
            latestMsgTimeStamp = newLatestMsgTimestamp;
        }

        SaveMessagePlist();

        if(newLatestMsgTimestamp != null)
        {
			Singleton<cInboxServer>.Instance.ClearMessages(newLatestMsgTimestamp);

			if(Singleton<cInboxView>.Instance.InboxRef != null && currentTab == InboxTab.Inbox)
			{
				// With fewer than 5 messages the list is short enough to reset the scroll; with
				// more, the current scroll position is kept.
				if(privateMsgDict.Count<5)
				{
					ShowInboxList();
				}
				else
				{
					ShowInboxList(false);
				}
			}			
			else
			{
				// When the inbox tab is not showing, only the HUD's news count is refreshed.
				Singleton<cHUD>.Instance.UpdateNewsCountNotification();
			}
		}
	}

	public bool ProcessMessageTypes(string msgType, Dictionary<string, object> dict)
	{
		if(msgType.CompareTo(kServer.GSV_PM_GUILD_JOIN_REQUEST) == 0)
		{
			string msgSender = GenericHelper.GetString("i31", dict);
			DeletePreviousJoinMessage(msgSender);
			return true;
		}
        
		if(msgType.CompareTo("9") == 0)
		{
			string guildId = GenericHelper.GetString("i451", dict);
			string guildName = GenericHelper.GetString("i452", dict);
			int localGuildRank = GenericHelper.GetInt("i484", dict);
			Singleton<cData>.Instance.PlayerData.GuildId = guildId;
			Singleton<cData>.Instance.PlayerData.GuildName = guildName;
			Singleton<cData>.Instance.PlayerData.GuildRank = localGuildRank;
			ProcessAcceptedInAlliance(guildName);
			return true;
		}

		if(msgType.CompareTo("8") == 0)
		{
			return true;
		}

		if(msgType.CompareTo("10") == 0)
		{
			Singleton<cData>.Instance.PlayerData.GuildId = null;
			Singleton<cData>.Instance.PlayerData.GuildName = null;
			Singleton<cData>.Instance.PlayerData.GuildRank = 0;
			string guildName = GenericHelper.GetString("i452", dict);
			ProcessPlayerKickedFromAlliance(guildName);
			return true;
		}

		if(msgType.CompareTo("15") == 0)
		{
			Singleton<cData>.Instance.PlayerData.GuildId = null;
			Singleton<cData>.Instance.PlayerData.GuildName = null;
			Singleton<cData>.Instance.PlayerData.GuildRank = 0;
			string guildName = GenericHelper.GetString("i452", dict);
			ProcessAllianceDisbanded(guildName);
			return true;
		}

		if(msgType.CompareTo("11") == 0)
		{
			Singleton<cData>.Instance.PlayerData.GuildRank = 2;
			ProcessPlayerPromoted();
			return true;
		}

		if(msgType.CompareTo("12") == 0)
		{
			Singleton<cData>.Instance.PlayerData.GuildRank = 3;
			ProcessPlayerDemoted();
			return true;
		}

		if(msgType.CompareTo("13") == 0)
		{
			Singleton<cData>.Instance.PlayerData.GuildRank = 1;
			ProcessAppointment();
			return true;
		}

		if(msgType.CompareTo("15") == 0)
		{
			string msgSender = GenericHelper.GetString("i31", dict);
			if(msgSender.CompareTo(Singleton<cData>.Instance.PlayerData.PlayerName) != 0)
			{
				if(Singleton<cData>.Instance.PlayerData.GuildId != null)
				{
					Singleton<cData>.Instance.PlayerData.GuildId = null;
					Singleton<cData>.Instance.PlayerData.GuildName = null;
					Singleton<cData>.Instance.PlayerData.GuildRank = 0;
					return true;
				}
			}
		}
		
		return false;
	}

	private void ProcessPlayerKickedFromAlliance(string allianceName)
	{
		string title = Singleton<cLocale>.Instance.GetString("KEY_KICKED");
		string buttonText = Singleton<cLocale>.Instance.GetString("KEY_OK");
		Dictionary<string, string> keyPairValueDict = new Dictionary<string, string> () ;
        keyPairValueDict.Add("FMT_NAME", allianceName);
		string message = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_YOU_HAVE_BEEN_KICKED", keyPairValueDict);

		StartCoroutine(WaitToShowAllianceNotificationDialog(title,message,buttonText));
	}

	private void ProcessAllianceDisbanded(string allianceName)
	{
		string title = Singleton<cLocale>.Instance.GetString("KEY_ALLIANCE_DISBANDED");
		string buttonText = Singleton<cLocale>.Instance.GetString("KEY_OK");
		Dictionary<string, string> keyPairValueDict = new Dictionary<string, string> () ;
        keyPairValueDict.Add("FMT_NAME", allianceName);
		string message = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_ALLIANCE_DISBANDED_DESC", keyPairValueDict);

		StartCoroutine(WaitToShowAllianceNotificationDialog(title,message,buttonText));
	}

	private void ProcessAcceptedInAlliance(string allianceName)
	{
		string title = Singleton<cLocale>.Instance.GetString("KEY_ACCEPTED_IN_ALLIANCE");
		string buttonText = Singleton<cLocale>.Instance.GetString("KEY_OK");
		Dictionary<string, string> keyPairValueDict = new Dictionary<string, string> () ;
        keyPairValueDict.Add("FMT_NAME", allianceName);
		string message = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_ACCEPTED_IN_ALLIANCE_DESC", keyPairValueDict);

		StartCoroutine(WaitToShowAllianceNotificationDialog(title,message,buttonText));
	}

	private void ProcessAppointment()
	{
		string title = Singleton<cLocale>.Instance.GetString("KEY_APPOINTMENT");
		string buttonText = Singleton<cLocale>.Instance.GetString("KEY_OK");
		string message = Singleton<cLocale>.Instance.GetString("KEY_APPOINTED_WARLORD_DESC");

		StartCoroutine(WaitToShowAllianceNotificationDialog(title,message,buttonText));
	}

	private void ProcessPlayerPromoted()
	{
		StartCoroutine(WaitToShowDialog("KEY_PROMOTION_IN_ALLIANCE", "KEY_PROMOTED_TO_WARCHIEF"));
	}

	private void ProcessPlayerDemoted()
	{
		StartCoroutine(WaitToShowDialog("KEY_DEMOTION_IN_ALLIANCE", "KEY_DEMOTED_FROM_WARCHIEF"));
	}


	private bool UnsafeToShowNotification()
	{
		bool hofIsOpen = Singleton<cHallOfLegends>.Instance.IsOpen || Singleton<cAllianceEmbassy>.Instance.IsOpen;

		bool homePageIsOpen = Singleton<cIso>.Instance.isUIOpen;

		bool popUpOpen = Singleton<cYesNoDialog>.Instance.IsOpen || Singleton<cCommonDialog>.Instance.IsOpen ;

		if ( popUpOpen || Singleton<cMarket>.Instance.isOpen || Singleton<cInventory>.Instance.isOpen
			|| Singleton<cVault>.Instance.isOpen || Singleton<cPlayerStats>.Instance.IsOpen
			|| Singleton<cRaids>.Instance.isOpen || Singleton<cHallOfLegends>.Instance.IsOpen
			|| !Singleton<cHUD>.Instance.isOpen)
		{
			return true;
		}
		else if(hofIsOpen)
		{
			return false;
		}
		else if(homePageIsOpen)
		{
			return true;
		}

		return false;
	}

	IEnumerator WaitToShowDialog(string titleKey, string textKey)
	{
		while(UnsafeToShowNotification())
		{
			yield return new WaitForSeconds(1f);
		}

		yield return new WaitForSeconds(0.5f);

		if(!UnsafeToShowNotification())
		{
			string title = Singleton<cLocale>.Instance.GetString(titleKey);
			string buttonText = Singleton<cLocale>.Instance.GetString("KEY_OK");
			string message = Singleton<cLocale>.Instance.GetString(textKey);
			Singleton<cNotificationDialog>.Instance.Show(title, message, buttonText, ReFreshMenus);
		}
		else
		{
			StartCoroutine(WaitToShowDialog(titleKey,textKey));
		}		
	}

	IEnumerator WaitToShowAllianceNotificationDialog(string title, string message, string buttonText)
	{
		while(UnsafeToShowNotification())
		{
			yield return new WaitForSeconds(1f);
		}

		yield return new WaitForSeconds(0.5f);

		if(!UnsafeToShowNotification())
		{
			Singleton<cNotificationDialog>.Instance.Show(title, message, buttonText, ReFreshMenus);
		}
		else
		{
			StartCoroutine(WaitToShowAllianceNotificationDialog(title,message,buttonText));
		}		
	}

	private void ReFreshMenus()
	{
		if(Singleton<cHallOfLegends>.Instance.IsOpen)
		{
			Singleton<cHallOfLegends>.Instance.ReOpen();
		}
		else if(Singleton<cAllianceEmbassy>.Instance.IsOpen)
		{
			Singleton<cAllianceEmbassy>.Instance.ReloadAllianceEmbassy();
		}
	}

    public void AddNews(List<object> latestNewsList)
    {
        if(messagesLoaded == false)
        {
            LoadMessages();
        }

        Dictionary<string, object> newsDict = Singleton<cPlayerPrefs>.Instance.News;

        currentNewsList.Clear();
        foreach(KeyValuePair<string, object> pair in newsDict)
        {
	        mNews newsItem = new mNews(pair.Value as Dictionary<string, object>);
	        currentNewsList.Add(newsItem);
        }

        foreach(Dictionary<string, object> value in latestNewsList)
        {
			mNews newsItem = new mNews(value);
			currentNewsList.Add(newsItem);
        }
        
        SetNewsUnreadCount(unreadNewsCount + latestNewsList.Count);

        if(latestNewsList.Count > 0)
        {
            Singleton<cAudio>.Instance.PlaySfxNotification();

            SaveNewsPlist();

			if(Singleton<cInboxView>.Instance.InboxRef != null && currentTab == InboxTab.AttackNews)
			{
				ShowNewsList(false);
			}
			else
			{
				Singleton<cHUD>.Instance.UpdateNewsCountNotification();
			}
		}
	}

	public void MessageSent(Dictionary<string, object> responseDict)
	{
		string resultErrorCode = GenericHelper.GetString("i8", responseDict);
		string errorCode = GenericHelper.GetString("i437", responseDict);
		string errorCode2 = GenericHelper.GetString("i266", responseDict);
    
		CloseMessageDisplay();

		if(resultErrorCode != null && resultErrorCode == "5004")
		{
			return;
		}
		else if(errorCode != null && errorCode == "5002")
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_PLEASE_DONT_SPAM", cCommonDialog.dialogButtonType.Ok, ShowDraftedMessage);
			return;
		}	
		else if(errorCode2 != null && errorCode2 == "5002")
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_PLAYERNAME_NOT_FOUND", cCommonDialog.dialogButtonType.Ok, ShowDraftedMessage);
			return;
		}

		ShowMessageSentDialog();	
		Singleton<cAudio>.Instance.PlaySfxMailSent();
	}

	//News Tab
	public void SetNewsUnreadCount(int newValue)
	{
		unreadNewsCount = newValue;
        Singleton<cData>.Instance.PlayerData.UnreadNewsCount = unreadNewsCount;
        Singleton<cPlayerPrefs>.Instance.UnreadNewsCount = unreadNewsCount;
		DisplayUnreadNewsTab();
	}

	public int GetNewsUnreadCount()
	{
		return unreadNewsCount;
	}

	public void DisplayUnreadNewsTab()
	{
		if(Singleton<cInboxView>.Instance.InboxRef != null)
		{
			if(unreadNewsCount == 0)
			{
				Singleton<cInboxView>.Instance.InboxRef.newsTagImg.gameObject.SetActive(false);
		        Singleton<cInboxView>.Instance.InboxRef.newsTagLbl.gameObject.SetActive(false);
			}
			else
			{
				Singleton<cInboxView>.Instance.InboxRef.newsTagImg.gameObject.SetActive(true);
		        Singleton<cInboxView>.Instance.InboxRef.newsTagLbl.gameObject.SetActive(true);
		        Singleton<cInboxView>.Instance.InboxRef.newsTagLbl.text = unreadNewsCount.ToString();
			}
		}
	}

	//Inbox Tab
	public void SetMessageUnreadCount(int newValue)
	{
		newMailCount = newValue;
		DisplayUnreadMessagesTab();
	}

	public int GetMessageUnreadCount()
	{
		return newMailCount;
	}

	public void DisplayUnreadMessagesTab()
	{
		if(Singleton<cInboxView>.Instance.InboxRef != null)
		{
			if(newMailCount == 0)
			{
				Singleton<cInboxView>.Instance.InboxRef.inboxTagImg.gameObject.SetActive(false);
		        Singleton<cInboxView>.Instance.InboxRef.inboxTagLbl.gameObject.SetActive(false);
			}
			else
			{
				Singleton<cInboxView>.Instance.InboxRef.inboxTagImg.gameObject.SetActive(true);
		        Singleton<cInboxView>.Instance.InboxRef.inboxTagLbl.gameObject.SetActive(true);
		        Singleton<cInboxView>.Instance.InboxRef.inboxTagLbl.text = newMailCount.ToString();
			}
		}
	}

    //WhatsNew Tab
    public void SetSystemNewsReadCount(int newValue)
	{
		readSystemNewsCount = newValue;
	}

    /// <summary>
    /// Unseen system news is the server counter minus the saved read count. For example, a counter
    /// of 7 with 5 read gives 2.
    /// </summary>
    public int GetSystemNewsUnreadCount()
	{
        int oldValue = readSystemNewsCount;
		int newValue = Singleton<cData>.Instance.GameData.SystemsNewsCounter;
        return newValue - oldValue;
	}

	public void DisplayUnreadSystemNewsTab()
	{
		if(Singleton<cInboxView>.Instance.InboxRef != null)
		{
	        int oldValue = readSystemNewsCount;
			int newValue = Singleton<cData>.Instance.GameData.SystemsNewsCounter;
	        int diff = newValue - oldValue;

			if(diff == 0)
			{
				Singleton<cInboxView>.Instance.InboxRef.whatsNewTagImg.gameObject.SetActive(false);
		        Singleton<cInboxView>.Instance.InboxRef.whatsNewTagLbl.gameObject.SetActive(false);
			}
			else
			{
				Singleton<cInboxView>.Instance.InboxRef.whatsNewTagImg.gameObject.SetActive(true);
		        Singleton<cInboxView>.Instance.InboxRef.whatsNewTagLbl.gameObject.SetActive(true);
		        Singleton<cInboxView>.Instance.InboxRef.whatsNewTagLbl.text = diff.ToString();
			}
		}
	}

	//////////////////////////////////
    /// PERSISTENCY CODE PART
    //////////////////////////////////
    public void LoadMessages()
    {
        messagesLoaded = true;

        int unreadMessageCounter = 0;
        Dictionary<string, object> messagesDict = Singleton<cData>.Instance.PlayerData.InboxMessages;

        foreach(KeyValuePair<string, object> pair in messagesDict)
        {
            mMessage message = new mMessage(pair.Value as Dictionary<string, object>);
			if(!privateMsgDict.ContainsKey(message.MessageId))
			{
                privateMsgDict.Add(message.MessageId, message);
			}
            if(!message.Read)
            {
                unreadMessageCounter++;
            }
        }

        SetMessageUnreadCount(unreadMessageCounter);

        Dictionary<string, object> newsDict = Singleton<cPlayerPrefs>.Instance.News;

        currentNewsList.Clear();
        foreach(KeyValuePair<string, object> pair in newsDict)
        {
	        mNews newsItem = new mNews(pair.Value as Dictionary<string, object>);
	        currentNewsList.Add(newsItem);
        }

        currentNewsList = GenericHelper.SortOnTimestamp(currentNewsList);

        SetNewsUnreadCount(Singleton<cData>.Instance.PlayerData.UnreadNewsCount);

        SetSystemNewsReadCount(Singleton<cData>.Instance.PlayerData.ReadSystemNewsCount);

        Singleton<cHUD>.Instance.UpdateNewsCountNotification();
    }

	public void SaveMessagePlist()
	{
		Dictionary<string, object> messagesDict = new Dictionary<string, object>();

        int unreadMessageCounter = 0;
        foreach(KeyValuePair<string, object> pair in privateMsgDict)
        {
            mMessage message = pair.Value as mMessage;
            if(!message.Read)
            {
                unreadMessageCounter++;
            }
            Dictionary<string, object> messageDict = message.ConvertToDictionary();
            messagesDict.Add(pair.Key, messageDict);
        }

        SetMessageUnreadCount(unreadMessageCounter);

        Singleton<cData>.Instance.PlayerData.InboxMessages = messagesDict;
        Singleton<cData>.Instance.PlayerData.LatestMessageTimestamp = latestMsgTimeStamp;
        Singleton<cData>.Instance.PlayerData.NewMailCount = newMailCount;

		Singleton<cPlayerPrefs>.Instance.InboxMessages = messagesDict;
		Singleton<cPlayerPrefs>.Instance.LatestMessageTimestamp = latestMsgTimeStamp;
		Singleton<cPlayerPrefs>.Instance.NewMailCount = newMailCount;

		Singleton<cPlayerPrefs>.Instance.SavePrefs();
	}

    public void SaveSystemNewsData()
	{
        // Writes and saves only when the count actually changed, which avoids a preferences save
        // each time the what's-new tab opens.
        if(Singleton<cData>.Instance.PlayerData.ReadSystemNewsCount != readSystemNewsCount)
        {
            Singleton<cData>.Instance.PlayerData.ReadSystemNewsCount = readSystemNewsCount;
            Singleton<cPlayerPrefs>.Instance.ReadSystemNewsCount = readSystemNewsCount;
            Singleton<cPlayerPrefs>.Instance.SavePrefs();
        }
	}

	public void SaveNewsPlist()
	{
		currentNewsList = GenericHelper.SortOnTimestamp(currentNewsList);
		Singleton<cPlayerPrefs>.Instance.LatestNewsTimestamp = currentNewsList[0].Timestamp;

		if(currentNewsList.Count>20)
		{
			currentNewsList.RemoveRange(20, currentNewsList.Count - 20);
		}

        Dictionary<string, object> newsDict = new Dictionary<string, object>();

        foreach(mNews item in currentNewsList)
        {
            Dictionary<string, object> newsItem = item.ConvertToDictionary();
            newsDict.Add(item.NewsId, newsItem);
        }

        Singleton<cPlayerPrefs>.Instance.News.Clear();
        Singleton<cPlayerPrefs>.Instance.News = newsDict;
        Singleton<cPlayerPrefs>.Instance.SavePrefs();
	}

	public mMessage SetMessageReadInList(string messageId)
	{
		// The assignment back into the dictionary stores the same object that was just changed.
		mMessage message = GenericHelper.GetValue<string, object>(privateMsgDict, messageId) as mMessage;
		message.Read = true;
        privateMsgDict[messageId] = message;

		return message;
	}

	public void RemoveMessageFromList(string messageId)
	{
		privateMsgDict.Remove(messageId);
	}

	public void SetNewsReadInList(string newsId)
	{
		for(int i=0;i<currentNewsList.Count;i++)
		{
			if(currentNewsList[i].NewsId.Equals(newsId))
			{
				currentNewsList[i].Read = true;
				break;
			}
		}
		SaveNewsPlist();
	}

	//ATTACK HANDLING
	public void RevengeClicked(string playerToAttack, string newsId)
	{
		// Remembers which news cell started the revenge attack. cIso's inventory request takes
		// over from here, and SetNewsItemOnAttack later marks that cell read.
		scoutNewsCellId = newsId;

		Singleton<cIso>.Instance.GetUserInventory(playerToAttack);
	}

	public void SetNewsItemOnAttack()
	{
		if(scoutNewsCellId != null)
		{
			SetNewsReadInList(scoutNewsCellId);
			scoutNewsCellId = null;
		}
	}

	public void ReOpenMenuAfterBattle()
	{
		Singleton<cHUD>.Instance.DisableHud();
		OpenView();
		ShowNewsListClicked();
	}
}
