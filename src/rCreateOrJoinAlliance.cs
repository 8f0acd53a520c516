/*
 * Holds the create-or-join menu labels that cCreateOrJoinView fills with localized text.
 */
using UnityEngine;

public class rCreateOrJoinAlliance: MonoBehaviour {

	public UILabel joinBtnLabel;
	public UILabel CreateBtnLabel;
	
	public UILabel phrase1;
	public UILabel phrase2;
	public UILabel phrase3;

	public rCreateOrJoinAlliance (){}
}
