/*
 * Drives in-game chat for two tabs: 1 is world chat and 2 is alliance chat, with -1 before any tab
 * is chosen. Outgoing text goes through cChatServer, which is asked for the active tab's messages.
 * Server replies come back through ProcessSentChatMessages or ProcessReceivedChatMessages into
 * ParseChatMessages. That method appends to per-tab buffers capped at ChatBufferSize and pushes
 * new entries to cChatView while the main window is visible. The report and ignore flows store the
 * target name in a field between opening the confirmation dialog and running its yes or no
 * callback.
 */
using System.Collections.Generic;

using DebugUtility;
using Zoo;


public class cChat : Singleton<cChat>
{
	/// <summary>
	/// World chat history, oldest first. ParseChatMessages trims it from the front to stay within
	/// ChatBufferSize.
	/// </summary>
	protected List<object> latestChatArray = new List<object>();
	
	protected List<object> allianceChatArray = new List<object>();
	
	/// <summary>
	/// Timestamp text of the newest message seen. World batches overwrite it, and alliance batches
	/// keep the larger of the stored and new values.
	/// </summary>
	protected string lastChatMessageTime;
	
	/// <summary>
	/// Held from IgnoreUser until IgnoreConfirmClicked or IgnoreNotConfirmed runs.
	/// </summary>
	protected string userToIgnore;
	
	/// <summary>
	/// Held from ReportUser until the confirmation callback runs. ReportConfirmed reads it but does
	/// not clear it.
	/// </summary>
	protected string nameToReport;
	
	public bool isOpen;
	
	protected int activeTab = -1;
	
	protected cChat()
	{

	}
	
	public int ActiveTab
	{
		get
		{
			return this.activeTab;
		}
		set
		{
			this.activeTab = value;
		}
	}
	
	public List<object> GetLatestChatArray()
	{
		return this.latestChatArray;
	}
	
	public List<object> GetAllianceChatArray()
	{
		return this.allianceChatArray;
	}
	
	
	/// <summary>
	/// Hides the loader and HUD and flags the iso view as covered by UI, so it can tell a menu is
	/// open. Close reverses these steps.
	/// </summary>
	public void Open()
	{
		this.isOpen = true;
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cHUD>.Instance.DisableHud(false);
		Singleton<cChatView>.Instance.Open();
		Singleton<cIso>.Instance.isUIOpen = true;
	}
	
	
	public void Close()
	{
		this.isOpen = false; 

		Singleton<cChatView>.Instance.Close();
		GenericHelper.FreeMemory();
		Singleton<cHUD>.Instance.EnableHud(false);
		Singleton<cIso>.Instance.isUIOpen = false;
	}
	
	
	public void ShowLoading(string message)
	{
		Singleton<cChatView>.Instance.ShowLoader(message);
	}
	
	
	public void HideLoading()
	{
		Singleton<cChatView>.Instance.HideLoader();
	}
	
	
	/// <summary>
	/// The server request carries the active tab number as a string, so the tab must be set first.
	/// </summary>
	public void GetMessage(bool firstCall)
	{
		Singleton<cChatServer>.Instance.GetChatMessage(this.activeTab.ToString(), firstCall);
	}
	
	
	/// <summary>
	/// The loader is hidden even when the reply holds no messages. Parsing runs only when either
	/// list has entries.
	/// </summary>
	public void ProcessReceivedChatMessages(Dictionary<string, object> chatDictionary)
	{
		this.HideLoading();
		
		List<object> chatsArray = GenericHelper.GetValue(chatDictionary, "i372") as List<object>;
		
		List<object> allianceChatArray = GenericHelper.GetValue(chatDictionary, "i534") as List<object>;
		
		int numOfChats = 0;
		
		int numOfAllianceChats = 0;
		
		if (chatsArray != null)
		{
			numOfChats = chatsArray.Count;
		}
		
		if (allianceChatArray != null)
		{
			numOfAllianceChats = allianceChatArray.Count;
		}
		
		if (numOfChats > 0 || numOfAllianceChats > 0)
		{
			this.ParseChatMessages(chatDictionary);
		}
	}
	
	
	/// <summary>
	/// World chat needs the player's level to be at least ChatMinLevel, and it sends nothing when
	/// world chat is disabled. Alliance chat needs guild membership. Any other tab value sends
	/// nothing.
	/// </summary>
	public void SendChatMessage(string messageToSend)
	{
		if (this.activeTab == 1)
		{
			if (Singleton<cData>.Instance.PlayerData.Level < Singleton<cData>.Instance.GameData.ChatMinLevel)
			{
				Dictionary<string, string> replacementDict = new Dictionary<string, string>();
				replacementDict.Add("FMT_LEVEL", Singleton<cData>.Instance.GameData.ChatMinLevel.ToString());
				Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_CHAT_UNAVAILABLE"), Singleton<cLocale>.Instance.GetStringWithFormat("KEY_NEED_HIGHER_LEVEL",replacementDict), cCommonDialog.dialogButtonType.Ok, null);
				return;
			}
			
			if (Singleton<cData>.Instance.GameData.IsWorldChatEnable)
			{
				Singleton<cChatServer>.Instance.SendChatMessage(this.activeTab.ToString(), messageToSend);
			}
		}
		else if (this.activeTab == 2)
		{
			if (!this.IsInAlliance())
			{
				Singleton<cCommonDialog>.Instance.Show("KEY_CHAT_UNAVAILABLE", "KEY_CANNOT_ACTIVATE_ALLIANCE_CHAT", cCommonDialog.dialogButtonType.Ok, null);
				return;
			}
			
			Singleton<cChatServer>.Instance.SendChatMessage(this.activeTab.ToString(), messageToSend);
		}
	}
	/// <summary>
	/// A response code of "5002" stops processing. The spam dialog shows and the loader hides only
	/// while the main chat window is active. Otherwise the reply is parsed, the chat ticker is
	/// reset and a new fetch is requested straight away.
	/// </summary>
	public void ProcessSentChatMessages(Dictionary<string, object> responseDict)
	{
		string responseCode = null;
		responseCode = GenericHelper.GetString("i368", responseDict);
		if (responseCode != null && responseCode == "5002")
		{
			if (Singleton<cChatView>.Instance.ChatRef.mainWindow.gameObject.activeSelf)
			{
				Singleton<cCommonDialog>.Instance.Show("KEY_SPAM_DETECTED", "KEY_PLEASE_DONT_SPAM", cCommonDialog.dialogButtonType.Ok, null);
				this.HideLoading();
			}
			return;
		}
		this.ProcessReceivedChatMessages(responseDict);
		
		Singleton<cGameTick>.Instance.ResetChatTicker();
		
		this.GetMessage(false);
	}
	
	
	public void ShowWorldChat()
	{
		this.activeTab = 1;

		Singleton<cChatView>.Instance.KickOffShowChatMessages();
	}
	
	
	/// <summary>
	/// When the player is not in an alliance, the dialog shows and the active tab stays unchanged.
	/// </summary>
	public void ShowAllianceChat()
	{
		if (!this.IsInAlliance())
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_CHAT_UNAVAILABLE", "KEY_CANNOT_ACTIVATE_ALLIANCE_CHAT", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		Singleton<cChatView>.Instance.SetAllianceTabSprite();
		this.activeTab = 2;
		
		Singleton<cChatView>.Instance.KickOffShowChatMessages();
	}
	
	
	/// <summary>
	/// A GuildId that is null or equal to "5010" counts as no alliance. ParseChatMessages uses the
	/// same rule.
	/// </summary>
	public bool IsInAlliance()
	{
		return Singleton<cData>.Instance.PlayerData.GuildId != null && !Singleton<cData>.Instance.PlayerData.GuildId.Equals("5010");
	}


	public void HideMainChatWindow() {
		if(Singleton<cChatView>.Instance.ChatRef != null) {
			Singleton<cChatView>.Instance.ChatRef.mainWindow.gameObject.SetActive(false);
		}
	}

	public void ShowMainChatWindow() {
		if(Singleton<cChatView>.Instance.ChatRef != null) {
			Singleton<cChatView>.Instance.ChatRef.mainWindow.gameObject.SetActive(true);
		}
	}

	public void ShowSettings() {
		bool backToChat = false;
		Singleton<cSettings>.Instance.OpenSettingsView(backToChat);
	}


	/// <summary>
	/// Empty names and the player's own name do not open the info panel.
	/// </summary>
	public void ShowUserInfo(string username, string level)
	{
		if(username != Singleton<cData>.Instance.PlayerData.PlayerName && username.Length > 0) {
			Singleton<cChatView>.Instance.SetUserInfoData(username, level);
		}
	}
	
	public void ReportUser(string username)
	{
		nameToReport = username;
		Dictionary<string,string> replacementDict = new Dictionary<string, string>();
		replacementDict.Add("FMT_NAME", nameToReport);
		Singleton<cYesNoDialog>.Instance.ShowText("KEY_CONFIRMATION",Singleton<cLocale>.Instance.GetStringWithFormat("KEY_CONFIRM_REPORT", replacementDict), "KEY_YES", "KEY_NO", new cYesNoDialog.CallBackYesDelegate(this.ReportConfirmed), new cYesNoDialog.CallBackNoDelegate(this.ReportNotConfirmed));
	}
	
	/// <summary>
	/// The report is sent as an ordinary chat message, so it follows the same tab and level checks
	/// as SendChatMessage.
	/// </summary>
	public void ReportConfirmed()
	{
		string username = nameToReport;
		string msg = null;
		msg = "/report " + username;
		if (username != null && username.Length > 0)
		{
			SendChatMessage(msg);
		}
	}
	
	public void ReportNotConfirmed()
	{
		nameToReport = null;
	}
	
	/// <summary>
	/// Remaining gifts equal MaxGiftSendAllowed minus SendGiftCount. For example, 5 - 5 = 0 shows
	/// the limit dialog and returns false. True only means the send was requested.
	/// </summary>
	public bool SendGift()
	{
		string username = Singleton<cChatView>.Instance.ChatRef.usernameLbl.text;
		if(username != null && username.Length > 0 && username != Singleton<cData>.Instance.PlayerData.PlayerName)
		{
			int giftCount = Singleton<cData>.Instance.GameData.MaxGiftSendAllowed - Singleton<cData>.Instance.PlayerData.SendGiftCount;
			if (giftCount > 0) {
					Singleton<cGifts>.Instance.SendGift(username);
					return true;
			} else {
				Singleton<cCommonDialog>.Instance.Show("KEY_UNABLE_TO_SEND_GIFT", "KEY_CHAT_GIFT_LIMIT_REACHED", cCommonDialog.dialogButtonType.Ok, null);
			}
		}
		return false;
	}


	public void CloseUserInfoDialog()
	{
		NGUITools.SetActive(Singleton<cChatView>.Instance.ChatRef.userInfoDialog.gameObject, false);
		// Puts the chat view back on the view stack with Close as its pop action.
		Singleton<cViewStack>.Instance.PushView(Singleton<cChatView>.Instance.chatView, new System.Action(this.Close));
	}


	public void IgnoreUser()
	{
		userToIgnore = Singleton<cChatView>.Instance.ChatRef.usernameLbl.text;

		string ignoreConfirmationStr = GenericHelper.FormatIgnoreConfirmationString(userToIgnore);
		
		Singleton<cYesNoDialog>.Instance.ShowText("KEY_CONFIRMATION", ignoreConfirmationStr, "KEY_YES", "KEY_NO", new cYesNoDialog.CallBackYesDelegate(this.IgnoreConfirmClicked), new cYesNoDialog.CallBackNoDelegate(this.IgnoreNotConfirmed));
	}
	
	/// <summary>
	/// The success dialog shows even when the name was already on the list. Prefs are saved only
	/// when the list changed.
	/// </summary>
	public void IgnoreConfirmClicked()
	{
		string _username = userToIgnore;
		
		bool addedToIgnoredPlayers = Singleton<cData>.Instance.GameData.AddPlayerToIgnoredPlayersList(_username);
		
		//only save if we have added a player
		if (addedToIgnoredPlayers)
		{
			Singleton<cData>.Instance.GameData.SaveIgnoredPlayersPrefs();
		}
		
		Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_USER_IGNORED", cCommonDialog.dialogButtonType.Ok, null);
	}
	
	
	public void IgnoreNotConfirmed()
	{
		userToIgnore = null;
	}
	
	/// <summary>
	/// Empty text and the input's placeholder text are not sent. The field is cleared in every
	/// case.
	/// </summary>
	public void SendClicked()
	{
		string chatMessage = Singleton<cChatView>.Instance.ChatRef.sendChatTextLbl.text;
		
		if (chatMessage.Length > 0 && chatMessage != Singleton<cChatView>.Instance.ChatRef.sendChatTextLbl.GetComponent<UIInput>().defaultText)
		{
			this.SendChatMessage(chatMessage);
		}
		
		Singleton<cChatView>.Instance.ChatRef.sendChatTextLbl.GetComponent<UIInput>().value = string.Empty;
		
		Singleton<cChatView>.Instance.LeftAlignScroll();
	}
	
	public void ResetOnDataEntry()
	{
		Singleton<cChatView>.Instance.CheckChatDataEntryPivot();
	}
	
	/// <summary>
	/// Each element of both lists must be a Dictionary&lt;string, object&gt;, or the typed foreach
	/// throws InvalidCastException.
	/// </summary>
	public void ParseChatMessages(Dictionary<string, object> responseDict)
	{
		bool gotWorldChat = false;
		bool gotAllianceChat = false;
		string username = null;
		string message = null;
		int worldChatCount = 0;
		int allianceChatCount = 0;
		List<object> newWorldChats = new List<object>();
		List<object> newAllianceChats = new List<object>();
		
		List<object> chatsArray = GenericHelper.GetValue(responseDict, "i372") as List<object>;
		if (chatsArray != null)
		{
			worldChatCount = chatsArray.Count;
			
			if (worldChatCount > 0)
			{
				foreach (Dictionary<string, object> chatMessageDict in chatsArray)
				{
					username = GenericHelper.GetString("i31", chatMessageDict);
					message = GenericHelper.GetString("i371", chatMessageDict);

					//enhanced feature to allow users to filter out which users they do not want to see chat messages from
					bool userIsIgnored = Singleton<cData>.Instance.GameData.IsPlayerIgnored(username);
					//if the user is not on the ignored list, then do we display their chat message in the window
					if (!userIsIgnored)
					{
						gotWorldChat = true;
						string translationVersion = GenericHelper.GetString("i780", chatMessageDict);
						this.latestChatArray.Add(chatMessageDict);
						newWorldChats.Add(chatMessageDict);
					}
				}
				
				//need to check if the combined array size of latest chat messages is too large and needs to be pruned
				if(this.latestChatArray.Count > Singleton<cData>.Instance.GameData.ChatBufferSize) {
					int diff = this.latestChatArray.Count - Singleton<cData>.Instance.GameData.ChatBufferSize;
					if(diff > 0) {
						for(int i=0; i<diff; i++) {
							this.latestChatArray.RemoveAt(0);
						}
					}
				}
				
				// The last entry in the received batch is used even when its sender is ignored. It
				// is only read when at least one message was kept.
				Dictionary<string, object> lastMessageDict = chatsArray[worldChatCount - 1] as Dictionary<string, object>;
				
				if (gotWorldChat)
				{
					username = GenericHelper.GetString("i31", lastMessageDict);
					message = GenericHelper.GetString("i371", lastMessageDict);
					
					string addMessage = username + ": " + message;

					// A player without an alliance is switched to the world tab whenever world
					// messages arrive.
					if (Singleton<cData>.Instance.PlayerData.GuildId == null || Singleton<cData>.Instance.PlayerData.GuildId.Equals("5010"))
					{
						this.activeTab = 1;
					}
					
					string timestamp = GenericHelper.GetString("i59", lastMessageDict);
					
					if (timestamp != null)
					{
						this.lastChatMessageTime = timestamp;
					}
				}
			}
		}
		
		List<object> chatsArray_Alliance = GenericHelper.GetValue(responseDict, "i534") as List<object>;
		if (chatsArray_Alliance != null)
		{
			allianceChatCount = chatsArray_Alliance.Count;
			username = null;
			message = null;
			if (allianceChatCount > 0)
			{
				foreach (Dictionary<string, object> chatMessageDict in chatsArray_Alliance)
				{
					username = GenericHelper.GetString("i31", chatMessageDict);
					message = GenericHelper.GetString("i371", chatMessageDict);
					
					gotAllianceChat = true;
					
					string translationVersion = GenericHelper.GetString("i780", chatMessageDict);
					
					DebugUtility.Debug.Log(username + ":" + message);

					this.allianceChatArray.Add(chatMessageDict);
					newAllianceChats.Add(chatMessageDict);
				}
				
				//need to check if the combined array size of latest chat messages is too large and needs to be pruned
				if(this.allianceChatArray.Count > Singleton<cData>.Instance.GameData.ChatBufferSize) {
					int diff = this.allianceChatArray.Count - Singleton<cData>.Instance.GameData.ChatBufferSize;
					if(diff > 0) {
						for(int i=0; i<diff; i++) {
							this.allianceChatArray.RemoveAt(0);
						}
					}
				}
				
				Dictionary<string, object> lastMessageDict = chatsArray_Alliance[allianceChatCount - 1] as Dictionary<string, object>;
				
				if (gotAllianceChat)
				{
					username = GenericHelper.GetString("i31", lastMessageDict);
					message = GenericHelper.GetString("i371", lastMessageDict);
					
					string addMessage = username + ": " + message;
					
					string timestamp = GenericHelper.GetString("i59", lastMessageDict);
					
					if (timestamp != null)
					{
						double storedTime = 0;
						
						// Unparsable or null values parse as 0. For example, a stored "1500" and a
						// new "1400" keep "1500", while a stored null and a new "1400" give
						// "1400".
						double.TryParse(lastChatMessageTime, out storedTime);

						double newTime = 0;
						
						double.TryParse(timestamp, out newTime);

						string timeAsString = null;
						
						timeAsString = System.Math.Max(storedTime, newTime).ToString();
						
						lastChatMessageTime = timeAsString;
					}
				}
			}
		}
		
		//now we should probably need to add it as well if this UI is open
		if (Singleton<cChatView>.Instance.ChatRef != null && Singleton<cChatView>.Instance.ChatRef.mainWindow != null && Singleton<cChatView>.Instance.ChatRef.mainWindow.gameObject.activeSelf)
		{
			if (worldChatCount > 0 && Singleton<cData>.Instance.GameData.IsWorldChatEnable && this.activeTab == 1)
			{
				Singleton<cChatView>.Instance.DisplayChat(newWorldChats);
			}
			else if (allianceChatCount > 0 && this.activeTab == 2)
			{
				Singleton<cChatView>.Instance.DisplayChat(newAllianceChats);
			}
		}
	}


	public void ShowViewChampionsDialog(string opponentName) {
		Singleton<cViewChampionsDialog>.Instance.Open(opponentName);
	}
}
