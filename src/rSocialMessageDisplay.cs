/*
 * Holds references for three panels in one component: a received-message view, a new-message
 * composer with error and character-count labels, and an alliance join request view.
 * eSocialMessageDisplay hands this component to cInbox.
 */
using UnityEngine;

public class rSocialMessageDisplay : MonoBehaviour 
{	
	//Message Received Display Objects
	public UIPanel 		receivedMessageDisplay;
	public UILabel 		receivedFromTxtLbl;
	public UILabel 		receivedSubjectTxtLbl;
	public UILabel 		receivedFromNameLbl;
	public UILabel 		receivedSubjectContentLbl;
	public UILabel 		receivedMessageContentLbl;
	public UILabel 		receivedReplyBtnLbl;
	public UILabel 		receivedIgnoreBtnLbl;
	
	//New Message Display Objects
	public UIPanel 		newMessageDisplay;
	public UILabel 		newSendBtnLbl;
	public UILabel 		newToTxtLbl;
	public UILabel 		newSubjectTxtLbl;
	public UILabel 		newToNameLbl;
	public UILabel 		newSubjectContentLbl;
	public UILabel 		newMessageContentLbl;
	public UILabel 		newErrorMessageLbl;
	public UILabel 		newMsgCharCountLbl;
	/// <summary>
	/// Declared among the composer's fields, but it is the one field that ReplyToMessage reads.
	/// </summary>
	public string 		messageId;
	
	//Alliance Join Request Message Display Objects
	public UIPanel 		allianceJoinRequestDisplay;
	public UILabel 		allianceReqFromTxtLbl;
	public UILabel 		allianceReqSubjectTxtLbl;
	public UILabel 		allianceReqFromLbl;
	public UILabel 		allianceReqSubjectLbl;
	public UILabel 		allianceReqMessageLbl;
	
	/// <summary>
	/// Labels from username to bounties, paired with the Player-prefixed labels further down.
	/// </summary>
	public UILabel 		allianceReqUsernameLbl;
	public UILabel 		allianceReqLevelLbl;
	public UILabel 		allianceReqFightsWonLbl;
	public UILabel 		allianceReqDefScoreLbl;
	public UILabel 		allianceReqArmySizeLbl;
	public UILabel 		allianceReqWPLbl;
	public UILabel 		allianceReqBountiesLbl;
	
	/// <summary>
	/// A second label set beside the request's stat labels above, covering level to bounties but
	/// not username.
	/// </summary>
	public UILabel 		allianceReqPlayerLevelLbl;
	public UILabel 		allianceReqPlayerFightsWonLbl;
	public UILabel 		allianceReqPlayerDefScoreLbl;
	public UILabel 		allianceReqPlayerArmySizeLbl;
	public UILabel 		allianceReqPlayerWPLbl;
	public UILabel 		allianceReqPlayerBountiesLbl;
	
	public UILabel 		allianceReqRejectBtnLbl;
	public UILabel 		allianceReqAcceptBtnLbl;

	protected rSocialMessageDisplay() {
	}
}
