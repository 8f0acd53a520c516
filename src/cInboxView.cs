/*
 * Builds and updates the inbox screen. Open instantiates the Inbox prefab under the HUD camera,
 * registers it on the view stack and keeps its rInbox references, which the other methods read
 * until Close destroys it. Message and news rows are created as children of the news grid from
 * lazily loaded prefabs. They are found again by scanning that grid for an rSocialMessage with a
 * matching id, so a row can be marked read, removed or tested for display. The help-page web view
 * is placed using corner anchors taken from the same rInbox.
 */
using UnityEngine;
using System.Collections.Generic;

public class cInboxView : Singleton<cInboxView> {

	/// <summary>
	/// Set in Open and cleared in Close; the methods other than Open assume it is set.
	/// </summary>
	rInbox inboxRef;
	/// <summary>
	/// Prefab caches filled on first use by the Cached methods and dropped by DestroyCellRef.
	/// </summary>
	Object newsCell;
	Object pmCell;
	
	protected cInboxView() {}
	
	public void Open () {
		GameObject inboxView = (GameObject)Object.Instantiate(Resources.Load("Inbox"));
		// cInbox.CloseView is handed to the view stack as this view's close callback.
		Singleton<cViewStack>.Instance.PushView(inboxView, Singleton<cInbox>.Instance.CloseView);
		// Parenting comes before the local resets, so the view ends up at the camera's origin at
		// unit scale.
		inboxView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		inboxView.transform.localPosition = Vector3.zero;
		inboxView.transform.localScale = Vector3.one;
		inboxRef = inboxView.GetComponent<rInbox>();
		LocalizeLabels();
	}
	
	/// <summary>
	/// Shows GameData.GameHelpURL in a web view bounded by three corner objects of the inbox and
	/// tied to the HUD camera's UICamera; Close also closes it.
	/// </summary>
	public void ShowWhatsNewWebView () {
		WebView.ShowWebView(Singleton<cData>.Instance.GameData.GameHelpURL, inboxRef.webViewTopLeft, inboxRef.webViewTopRight, inboxRef.webViewBotLeft, Singleton<cHUD>.Instance.hudRefs.camera.GetComponent<UICamera>());
	}
	
	public void CloseWhatsNewWebView () {
		WebView.CloseWebView();
	}
	
	public void LocalizeLabels () {
		Singleton<cLocale>.Instance.SetLabelString("KEY_INBOX", inboxRef.titleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_INBOX", inboxRef.inboxTabLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NEWS", inboxRef.newsTabLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_WHATS_NEW", inboxRef.whatsNewLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NO_MESSAGES", inboxRef.noNewsLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NEW_MESSAGE", inboxRef.newMessageBtnLbl);
	}
	
	public rInbox InboxRef {
		get { return inboxRef; }
	}
	
	public void DestroyCellRef () {
		newsCell = null;
		pmCell = null;
	}
	
	/// <summary>
	/// Clears the prefab caches, destroys the inbox object and drops its reference, then closes any
	/// web view.
	/// </summary>
	public void Close () {
		DestroyCellRef();
		NGUITools.Destroy(inboxRef.gameObject);
		inboxRef = null;
		CloseWhatsNewWebView();
	}
	
	public void ShowMessageRead (string messageId) {
		// Children without rSocialMessage, such as battle report cells, are skipped; if no child
		// matches, nothing changes.
		List<Transform> messageCells = InboxRef.newsGrid.GetComponent<UIGrid>().GetChildList();
		
		foreach (Transform tMessage in messageCells) {
			rSocialMessage message = tMessage.gameObject.GetComponent<rSocialMessage>();
			if (message != null && message.messageId == messageId) {
				message.messageRowBackground.spriteName = "NewsRead_Strip";
				break;
			}
		}
	}
	
	/// <summary>
	/// Only the first matching cell is affected; it is taken out of the grid before its object is
	/// destroyed.
	/// </summary>
	public void RemoveMessage (string messageId) {
		List<Transform> messageCells = InboxRef.newsGrid.GetComponent<UIGrid>().GetChildList();
		
		foreach (Transform tMessage in messageCells) {
			rSocialMessage message = tMessage.gameObject.GetComponent<rSocialMessage>();
			if (message == null) continue;
			string thisMsgId = message.messageId;
			if (thisMsgId == messageId) {
				bool success = InboxRef.newsGrid.RemoveChild(tMessage);
				Destroy(tMessage.gameObject);
				break;
			}
		}
	}
	
	/// <summary>
	/// Linear scan over the grid's children, in which cells without rSocialMessage never match.
	/// </summary>
	public bool IsMessageDisplayed (string messageId) {
		List<Transform> messageCells = InboxRef.newsGrid.GetComponent<UIGrid>().GetChildList();
		
		foreach (Transform tMessage in messageCells) {
			rSocialMessage message = tMessage.gameObject.GetComponent<rSocialMessage>();
			if (message != null && message.messageId == messageId) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Adds a private-message row to the news grid, taking the subject in the user's language from
	/// MultiLingualSubject when present and using the plain Subject otherwise.
	/// </summary>
	public void CreateInboxCell (mMessage messageState) {
		string opponentName = messageState.Username;
		string subjectText;
		if (messageState.MultiLingualSubject == null) {
			subjectText = messageState.Subject;
		} else {
			subjectText = GenericHelper.GetStringFromDictionary(messageState.MultiLingualSubject, Singleton<cLocale>.Instance.userLanguage);
		}
		int messageTimestamp = GenericHelper.IntValue(messageState.Timestamp);
		
		// first instantiate and initialize the units
		GameObject cell = (GameObject)GameObject.Instantiate(CachedPMCellObject());
		cell.transform.parent = InboxRef.newsGrid.transform;
		cell.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		cell.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		rSocialMessage cellReferences = cell.GetComponent<rSocialMessage>();
		cellReferences.messageId = messageState.MessageId;
		cellReferences.fromNameLbl.text = opponentName;
		cellReferences.subjectContentLbl.text = subjectText;
		cellReferences.timeLbl.text = GenericHelper.GetTimeString(messageTimestamp, true);
		
		// Read rows get the same strip sprite that ShowMessageRead applies later, so both paths
		// look alike.
		if (messageState.Read) {
			cellReferences.messageRowBackground.spriteName = "NewsRead_Strip";
		} else {
			cellReferences.messageRowBackground.spriteName = "social_BarBG";
		}
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_FROM", cellReferences.fromTxtLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SUBJECT", cellReferences.subjectTxtLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VIEW", cellReferences.viewBtnLbl);
	}
	
	/// <summary>
	/// Adds a battle-report row whose headline is built with NGUI inline color tags, which is why
	/// supportEncoding is switched on for the labels that carry them.
	/// </summary>
	public void CreateNewsCell (mNews newsState) {
		// first instantiate and initialize the units
		GameObject news = (GameObject)GameObject.Instantiate(CachedNewsCellObject());
		news.transform.parent = InboxRef.newsGrid.transform;
		news.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		news.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		rNewsItem newsItem = news.GetComponent<rNewsItem>();
		
		string newsString = "[AC6A0D]" + newsState.Username + " [190707]" + Singleton<cLocale>.Instance.GetString("KEY_ATTACKED_YOU") + " ";
		string hpDamage = string.Empty;
		string coinsDamage = string.Empty;
		
		newsItem.opponentName = newsState.Username;
		newsItem.newsId = newsState.NewsId;
		newsItem.headlineLbl.GetComponent<UILabel>().supportEncoding = true;
		Color hpDamageColor;
		
		// Both labels take one sign and one color from this branch: with Coins 150 and HonorPoints
		// 12, an AttackerWon of "5002" shows "-150" and "-12", while any other value shows "150"
		// and "+12".
		if (newsState.AttackerWon.Equals("5002")) {
			newsString += "[DF0101]" + Singleton<cLocale>.Instance.GetString("KEY_LOST_THE_FIGHT") + string.Empty;
			hpDamage = "-";
			coinsDamage = "-";
			hpDamageColor = new Color(0.54f, 0.03f, 0.03f, 1.0f);
		} else {
			newsString += "[31B404]" + Singleton<cLocale>.Instance.GetString("KEY_WON_THE_FIGHT") + string.Empty;
			hpDamage = "+";
			coinsDamage = string.Empty;
			hpDamageColor = new Color(0.04f, 0.38f, 0.04f, 1.0f);
		}
		
		string coinsString = newsState.Coins.ToString();
		string hpString = newsState.HonorPoints.ToString();
		
		coinsDamage += coinsString;
		hpDamage += hpString;
	
		newsItem.headlineLbl.text = newsString;
		newsItem.timeLbl.text = GenericHelper.GetTimeString(GenericHelper.IntValue(newsState.Timestamp), true);
		UILabel coinsLabel = newsItem.coinsLostLbl.GetComponent<UILabel>();
		coinsLabel.supportEncoding = true;
		UILabel hpLabel = newsItem.hpLostLbl.GetComponent<UILabel>();
		hpLabel.supportEncoding = true;
		newsItem.coinsLostLbl.color = hpDamageColor;
		newsItem.hpLostLbl.color = hpDamageColor;
		newsItem.coinsLostLbl.text = coinsDamage;
		newsItem.hpLostLbl.text = hpDamage;
		
		UISprite yourBar = newsItem.yourDamageBar.GetComponent<UISprite>();
		UISprite enemyBar = newsItem.enemyDamageBar.GetComponent<UISprite>();
		// The bars show what is left out of 100, so a DefenderHealthDamage of 25 gives a fill of
		// 0.75.
		yourBar.fillAmount = (100.0f - newsState.DefenderHealthDamage) / 100.0f;
		enemyBar.fillAmount = (100.0f - newsState.AttackerHealthDamage) / 100.0f;
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_YOU", newsItem.YourDamageLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ENEMY", newsItem.EnemyDamageLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_REVENGE", newsItem.revengeBtnLbl);
		// Reports already read lose their revenge button.
		if (newsState.Read) {
			NGUITools.SetActive(newsItem.revengeButton, false);
		}
	}
	
	#region Caching
	/// <summary>
	/// Loads the prefab on the first call and returns the cached object afterwards, until
	/// DestroyCellRef clears it.
	/// </summary>
	public Object CachedNewsCellObject () {
		if (newsCell == null) {
			newsCell = Resources.Load("NewsCell");
		}
		return newsCell;
	}
	
	public Object CachedPMCellObject () {
		if (pmCell == null) {
			pmCell = Resources.Load("SocialMessageCell");
		}
		return pmCell;
	}
	#endregion
}
