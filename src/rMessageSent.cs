/*
 * References to the message-sent dialog's header, body and OK button labels.
 */
using UnityEngine;

public class rMessageSent : MonoBehaviour {

	public UILabel headerTxtLbl;
	public UILabel mainTextTxtLbl;
	public UILabel okBtnLbl;

	protected rMessageSent() {
	}
}
