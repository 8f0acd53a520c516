/*
 * Holds references to the inbox window's NGUI widgets. These cover the tab labels and sprites, the
 * empty-state label, icon and background, the scroll view and grid that hold the rows, a badge
 * sprite and label for each tab, and three corner transforms for a web view.
 */
using UnityEngine;

public class rInbox : MonoBehaviour {

	//General UI
	public UILabel 		titleLbl;
	public UILabel 		inboxTabLbl;
	public UILabel 		newsTabLbl;
	public UILabel 		whatsNewLbl;
	
	//Buttons
	public UILabel 		newMessageBtnLbl;	
	
	//Empty UI
	public UILabel 		noNewsLbl;
	public UISprite 	noNewsIconImg;
	
	//Sprites
	public UISprite 	inboxTabImg;
	public UISprite 	newsTabImg;
	public UISprite		whatsNewTabImg;
	public UITexture 	noNewsBgImg;
	
	//Message list
	public UIScrollView	newsScroll;
	public UIGrid		newsGrid;
	
	//Sprites
	public UISprite		inboxTagImg;
	public UILabel		inboxTagLbl;	
	public UISprite		newsTagImg;
	public UILabel		newsTagLbl;	
	public UISprite		whatsNewTagImg;
	public UILabel		whatsNewTagLbl;	
	
	//WebViewContainer
	public Transform	webViewTopLeft;
	public Transform	webViewTopRight;
	public Transform	webViewBotLeft;

	protected rInbox() {
	}
}
