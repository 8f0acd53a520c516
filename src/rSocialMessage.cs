/*
 * Widget references for one inbox message row, plus the messageId that eSocialMessage passes to
 * cInbox on view.
 */
using UnityEngine;

public class rSocialMessage : MonoBehaviour 
{
	public UILabel 		fromTxtLbl;
	public UILabel 		subjectTxtLbl;
	public UILabel 		fromNameLbl;
	public UILabel 		subjectContentLbl;
	public UILabel 		timeLbl;
	public UILabel 		viewBtnLbl;	
	public UISprite 	messageRowBackground;
	public string 		messageId;

	protected rSocialMessage() {
	}
}
