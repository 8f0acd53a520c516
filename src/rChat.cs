/*
 * Holds inspector references to the chat window's parts, so cChatView can reach them after
 * instantiating the Chat prefab: tabs, the message table and its scroll, the text input and its
 * scroll, the loader, and the user info dialog.
 */
using UnityEngine;

public class rChat : Singleton<rChat>
{
	public GameObject chatView;
	/// <summary>
	/// The loader's parent while it is shown inside the list; viewTransform is where HideLoader
	/// puts it.
	/// </summary>
	public Transform gridTransform;
	public Transform viewTransform;
	public cChatLoading chatLoading;
	public UILabel worldTabLbl;
	public UILabel allianceTabLbl;
	public UILabel sendChatBtnLbl;
	public UILabel sendChatTextLbl;
	public UILabel notFeelingChattyTextLbl;
	public UIScrollView dataEntryScroll;
	public UIScrollView chatScroll;
	/// <summary>
	/// Each child of this table is one chat bubble.
	/// </summary>
	public UITable chatGrid;
	public UIPanel mainWindow;
	public UISprite worldTab;
	public UISprite alliesTab;
	public UISprite notFeelingChattyBubble;
	public UISprite notFeelingChattyWitch;
	
	
	public UILabel scoutBtnLbl;
	public UILabel championsBtnLbl;
	public UILabel pmBtnLbl;
	public UILabel reportBtnLbl;
	public UILabel ignoreBtnLbl;
	public UILabel giftBtnLbl;
	public UILabel giftCountBtnLbl;
	
	public UIPanel userInfoDialog;
	public UILabel usernameLbl;
	public UILabel userLevelLbl;
	
	
	
	protected rChat()
	{
	}
}
