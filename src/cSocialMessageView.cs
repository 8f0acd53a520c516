/*
 * Drives the message panel used to compose a message, read a private message or review an alliance
 * join request. Open instantiates the SocialMessageDisplay prefab, stores the requested type and
 * activates the matching sub-panel. LocalizeLabels then fills only that panel's captions, so it
 * depends on the type set in Open. DisplaySocialMessage fills the read-only panels from an
 * mMessage, while DisplayNewMessage and UpdateCharCount prepare the compose panel's inputs and its
 * character counter.
 */
using UnityEngine;

public class cSocialMessageView : Singleton<cSocialMessageView> {
	/// <summary>
	/// Added to reply subjects; its length is also held back from the subject input's limit.
	/// </summary>
	private const string REPLY_PREFIX_STRING = "Re: ";
	
	/// <summary>
	/// Set by Open and read by LocalizeLabels to decide which panel's labels to fill.
	/// </summary>
	kServer.MESSAGE_TYPE messageType;
	rSocialMessageDisplay messageRef;
	
	protected cSocialMessageView() {}
	
	#region Open/Close
	public void Open (kServer.MESSAGE_TYPE createMessageType) {
		GameObject socialMessageDisplay = (GameObject)Object.Instantiate(Resources.Load("SocialMessageDisplay"));
		Singleton<cViewStack>.Instance.PushView(socialMessageDisplay, Singleton<cInbox>.Instance.CloseMessageDisplay);
		socialMessageDisplay.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		socialMessageDisplay.transform.localPosition = Vector3.zero;
		socialMessageDisplay.transform.localScale = Vector3.one;
		messageRef = socialMessageDisplay.GetComponent<rSocialMessageDisplay>();
		messageType = createMessageType;
		
		// Each branch activates exactly one of the three panels; a type outside these three leaves
		// the prefab's panels as they were.
		if (messageType == kServer.MESSAGE_TYPE.NEW) {
			messageRef.receivedMessageDisplay.gameObject.SetActive(false);
			messageRef.allianceJoinRequestDisplay.gameObject.SetActive(false);
			messageRef.newMessageDisplay.gameObject.SetActive(true);
			// The compose panel starts with no error text and a counter refreshed through cInbox.
			messageRef.newErrorMessageLbl.text = string.Empty;
			Singleton<cInbox>.Instance.UpdateCharCount(messageRef);
		} else if (messageType == kServer.MESSAGE_TYPE.PM) {
			messageRef.allianceJoinRequestDisplay.gameObject.SetActive(false);
			messageRef.receivedMessageDisplay.gameObject.SetActive(true);
			messageRef.newMessageDisplay.gameObject.SetActive(false);
		} else if (messageType == kServer.MESSAGE_TYPE.ALLIANCE_JOIN_REQUEST) {
			messageRef.allianceJoinRequestDisplay.gameObject.SetActive(true);
			messageRef.receivedMessageDisplay.gameObject.SetActive(false);
			messageRef.newMessageDisplay.gameObject.SetActive(false);
		}
		LocalizeLabels();
	}
	
	public void LocalizeLabels () {
		if (messageType == kServer.MESSAGE_TYPE.NEW) {
			Singleton<cLocale>.Instance.SetLabelString("KEY_TO", messageRef.newToTxtLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_SUBJECT", messageRef.newSubjectTxtLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_SEND_CAPITALIZED", messageRef.newSendBtnLbl);
		} else if (messageType == kServer.MESSAGE_TYPE.PM) {
			Singleton<cLocale>.Instance.SetLabelString("KEY_FROM", messageRef.receivedFromTxtLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_SUBJECT", messageRef.receivedSubjectTxtLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_REPLY", messageRef.receivedReplyBtnLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_IGNORE", messageRef.receivedIgnoreBtnLbl);
		} else if (messageType == kServer.MESSAGE_TYPE.ALLIANCE_JOIN_REQUEST) {
			Singleton<cLocale>.Instance.SetLabelString("KEY_FROM", messageRef.allianceReqFromTxtLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_SUBJECT", messageRef.allianceReqSubjectTxtLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL_COLON", messageRef.allianceReqLevelLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_FIGHTS_WON_COLON", messageRef.allianceReqFightsWonLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_DEFENSE_SCORE_COLON", messageRef.allianceReqDefScoreLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_ARMY_SIZE_COLON", messageRef.allianceReqArmySizeLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_WAR_POINTS_COLON", messageRef.allianceReqWPLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_BOUNTIES_CLAIMED_COLON", messageRef.allianceReqBountiesLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_REJECT", messageRef.allianceReqRejectBtnLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_ACCEPT", messageRef.allianceReqAcceptBtnLbl);
		}	
	}
	
	/// <summary>
	/// The panel that gets filled follows message.Type, not the type passed to Open, so the caller
	/// has to open the panel that matches the message.
	/// </summary>
	public void DisplaySocialMessage (mMessage message) {
		string username = message.Username;
		string subject;
		string contents;
		if (message.MultiLingualSubject == null) {
			subject = message.Subject;
		} else {
			subject = GenericHelper.GetStringFromDictionary(message.MultiLingualSubject, Singleton<cLocale>.Instance.userLanguage);
		}
		// A multilingual body holds per-language texts under i3331 and optional format arguments
		// under i3332, so a text "{0} won" with the list ["X"] becomes "X won".
		if (message.MultiLingualMessage == null) {
			contents = message.Message;
		} else {
			contents = GenericHelper.GetStringFromDictionary(GenericHelper.GetDictionary("i3331", message.MultiLingualMessage), Singleton<cLocale>.Instance.userLanguage);
			// Replace content with any parameters from list if they exist
			if (GenericHelper.GetList("i3332", message.MultiLingualMessage) != null) {
				contents = string.Format(contents, GenericHelper.GetList("i3332", message.MultiLingualMessage).ToArray());
			}
		}
		
		messageRef.messageId = message.MessageId;
		
		// For type "7" the subject shown is a localized caption rather than the message's own
		// subject, and the sender's stats fill the request panel.
		if (message.Type == "7") {
			messageRef.allianceReqFromLbl.text = username;
			messageRef.allianceReqSubjectLbl.text = Singleton<cLocale>.Instance.GetString("KEY_REQUEST_TO_JOIN_ALLIANCE");
			messageRef.allianceReqMessageLbl.text = contents;
			messageRef.allianceReqUsernameLbl.text = username;
			messageRef.allianceReqPlayerLevelLbl.text = message.Level;
			messageRef.allianceReqPlayerFightsWonLbl.text = message.FightsWon;
			messageRef.allianceReqPlayerDefScoreLbl.text = message.DefenseScore;
			messageRef.allianceReqPlayerArmySizeLbl.text = message.ArmySize;
			messageRef.allianceReqPlayerWPLbl.text = message.WarPoints;
			messageRef.allianceReqPlayerBountiesLbl.text = message.BountyKills;
		} else {
			messageRef.receivedFromNameLbl.text = username;
			messageRef.receivedSubjectContentLbl.text = subject;
			messageRef.receivedMessageContentLbl.text = contents;
		}
	}
	
	/// <summary>
	/// Prepares the compose panel: a reply with subject "Hello" shows "Re: Hello", while "Re:
	/// Hello" is kept as it is, so the prefixes never stack.
	/// </summary>
	public void DisplayNewMessage (bool reply = false, string to = "", string subject = "", string message = "") {
		messageRef.newToNameLbl.text = to;
		messageRef.newToNameLbl.GetComponent<UIInput>().characterLimit = Singleton<cData>.Instance.GameData.MaximumUsernameLength;
		
		if (reply && !subject.StartsWith(REPLY_PREFIX_STRING)) {
			messageRef.newSubjectContentLbl.text = REPLY_PREFIX_STRING + subject;
		} else {
			messageRef.newSubjectContentLbl.text = subject;
		}
		// The subject limit leaves room for the four-character prefix, so a PrivateSubMaxLength of
		// 40 allows 36 typed characters.
		messageRef.newSubjectContentLbl.GetComponent<UIInput>().characterLimit = Singleton<cData>.Instance.GameData.PrivateSubMaxLength - REPLY_PREFIX_STRING.Length;
		
		UIInput messageInput = messageRef.newMessageContentLbl.GetComponent<UIInput>();
		messageInput.characterLimit = Singleton<cData>.Instance.GameData.PrivateMsgMaxLength;
		messageInput.defaultText = Singleton<cLocale>.Instance.GetString("KEY_ENTER_MESSAGE");
		
		if (message.Length > 0 ) {
			messageRef.newMessageContentLbl.text = message;
		} else {
			messageRef.newMessageContentLbl.text = string.Empty;
		}
		
		UpdateCharCount();
	}
	
	/// <summary>
	/// Shows the typed length against the limit, e.g. 12 characters with a PrivateMsgMaxLength of
	/// 200 reads "12/200".
	/// </summary>
	public void UpdateCharCount () {
		int count = messageRef.newMessageContentLbl.text.Length;
		messageRef.newMsgCharCountLbl.text = count.ToString() + "/" + Singleton<cData>.Instance.GameData.PrivateMsgMaxLength;
	}
	
	public void Close () {
		if (messageRef.gameObject != null) {
			Object.Destroy(messageRef.gameObject);
			messageRef = null;
		}
	}
	#endregion
}
