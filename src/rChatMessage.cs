/*
 * Data for each bubble: the user's name and level used when the bubble is clicked, plus its label
 * and VIP badge widgets.
 */
using UnityEngine;

public class rChatMessage : MonoBehaviour {
	public string username;
	public string level;
	
	public UILabel chatMessageLbl;
	public UILabel vipTierLbl;
	public UISprite vipTierIcon;
}
