/*
 * Drives the chat window. Open instantiates the Chat prefab under the HUD camera, registers it on
 * the view stack, caches its rChat references and selects the world or alliance tab. Tab switches
 * clear the message list and the input, then ask cChat to show that channel.
 * KickOffShowChatMessages and DisplayChat build one bubble per message from the chatMessage prefab
 * and trim the list to the configured buffer size. Most methods use chatRef without a check, so
 * they assume Open has run and Close has not; only LocalizeLabels and HideLoader return early when
 * it is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cChatView : Singleton<cChatView>
{
    public enum CurrentTab
    {
        None,
        World,
        Alliance
    }

    /// <summary>
    /// Counts the player bubbles shown, and its parity alternates the text colour of successive
    /// lines. It is never reset, so the alternation carries across tab switches and reopenings.
    /// </summary>
    private int previousMessageColor;
    /// <summary>
    /// Tracks the input scroll's current pivot, so CheckChatDataEntryPivot resets to the left pivot
    /// only when it is not already there.
    /// </summary>
    private bool dataEntryScrollPivotLeft = true;
    /// <summary>
    /// Visible width of the input scroll panel as an integer, measured once in Open.
    /// </summary>
    private int dataEntryScrollWidth;
    /// <summary>
    /// Cached chatMessage prefab, loaded on first use; Close clears it, so the next window loads it
    /// again.
    /// </summary>
    private UnityEngine.Object chatMessageCell;
    public GameObject chatView;
    /// <summary>
    /// Set to None in Open, so the first tab click is not dropped as a repeat.
    /// </summary>
    public CurrentTab currentTab = CurrentTab.None;
    private rChat chatRef;
    public rChat ChatRef { get { return chatRef; } }

    protected cChatView()
    {
    }

    public void Open()
    {
        // Reset before choosing a tab; otherwise the tab used before the last Close would make the
        // click below return early and leave the new window empty.
        currentTab = CurrentTab.None;
        this.chatView = UnityEngine.Object.Instantiate(Resources.Load("Chat")) as GameObject;
        // cChat.Close is registered as this view's close action on the view stack.
        Singleton<cViewStack>.Instance.PushView(this.chatView, new Action(Singleton<cChat>.Instance.Close));
        // After parenting to the HUD camera, position and scale are reset, so the window sits at
        // the camera's origin at unit scale.
        this.chatView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        this.chatView.transform.localPosition = Vector3.zero;
        this.chatView.transform.localScale = Vector3.one;
        this.chatRef = chatView.GetComponent<rChat>();

        dataEntryScrollWidth = GenericHelper.IntValue(this.chatRef.dataEntryScroll.GetComponent<UIPanel>().GetViewSize().x);
        Initialize();
        // An ActiveTab value of -1 or 1 opens World; any other value opens Alliance.
        if (Singleton<cChat>.Instance.ActiveTab == -1 || Singleton<cChat>.Instance.ActiveTab == 1)
        {
            WorldChatClicked();
        }
        else
        {
            AllianceChatClicked();
        }
    }

    public void Initialize()
    {
        LocalizeLabels();
        // Caps the input length at the chat limit from game data.
        this.chatRef.sendChatTextLbl.GetComponent<UIInput>().characterLimit = Singleton<cData>.Instance.GameData.ChatMaxLength;
    }

    public void Close()
    {
        this.chatMessageCell = null;
        NGUITools.Destroy(this.chatRef.gameObject);
        this.chatRef = null;
    }

    public void LocalizeLabels()
    {
        if (this.chatRef == null)
        {
            return;
        }
        Singleton<cLocale>.Instance.SetLabelString("KEY_WORLD", this.chatRef.worldTabLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIES", this.chatRef.allianceTabLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_SEND", this.chatRef.sendChatBtnLbl);
        this.chatRef.sendChatTextLbl.GetComponent<UIInput>().defaultText = Singleton<cLocale>.Instance.GetString("KEY_TAP_HERE_TO_CHAT");
        // The not-feeling-chatty text is set only for players below level 10 while world chat is
        // enabled; WorldChatClicked shows its bubble under the same condition.
        if (Singleton<cData>.Instance.PlayerData.Level < 10 && Singleton<cData>.Instance.GameData.IsWorldChatEnable)
        {
            Singleton<cLocale>.Instance.SetLabelString("KEY_NOT_FEELING_CHATTY", this.chatRef.notFeelingChattyTextLbl);
        }
    }

    public void ShowLoader(String message)
    {
        // The loader is placed inside the message grid; the grid is then repositioned and the
        // scroll reset, so the loader takes its place among the bubbles.
        this.chatRef.chatLoading.Show(this.chatRef.gridTransform, message);
        this.chatRef.chatGrid.Reposition();
        this.chatRef.chatScroll.ResetPosition();
    }

    public void HideLoader()
    {
        if (this.chatRef == null)
        {
            return;
        }
        // Moving the loader under viewTransform takes it out of the grid, so the Reposition that
        // follows closes the gap.
        this.chatRef.chatLoading.Hide(this.chatRef.viewTransform);
        this.chatRef.chatGrid.Reposition();
        this.chatRef.chatScroll.ResetPosition();
    }

    /// <summary>
    /// While the typed text is narrower than the visible input width, the content is pinned left;
    /// once it reaches that width it is pinned right, so the end of the text stays visible. For
    /// example, with width 300, text of 280 stays left and text of 320 goes right. The right pivot
    /// is applied again on every call at or above the width, but the left pivot only after a
    /// switch.
    /// </summary>
    public void CheckChatDataEntryPivot()
    {
        if (this.chatRef.sendChatTextLbl.width < this.dataEntryScrollWidth)
        {
            if (!this.dataEntryScrollPivotLeft)
            {
                LeftAlignScroll();
            }
            return;
        }
        RightAlignScroll();
    }

    public void LeftAlignScroll()
    {
        this.chatRef.dataEntryScroll.contentPivot = UIWidget.Pivot.Left;
        this.chatRef.dataEntryScroll.ResetPosition();
        this.dataEntryScrollPivotLeft = true;
    }

    public void RightAlignScroll()
    {
        this.chatRef.dataEntryScroll.contentPivot = UIWidget.Pivot.Right;
        this.chatRef.dataEntryScroll.ResetPosition();
        this.dataEntryScrollPivotLeft = false;
    }

    public void AllianceChatClicked()
    {
        // A repeat click on the tab that is already active does nothing.
        if (this.currentTab == CurrentTab.Alliance) {
            return;
        }
        this.currentTab = CurrentTab.Alliance;
        // Clearing the list and restyling the tabs for Alliance happen in SetAllianceTabSprite,
        // which this method does not call.
        Singleton<cChat>.Instance.ShowAllianceChat();
    }

	public void ScoutBtnClicked (string userName) {
		Singleton<cIso>.Instance.GetUserInventory(userName);
	}

    public void SetAllianceTabSprite()
    {
        // Same reset as the World path: empty list, empty input, left pivot and hidden
        // not-feeling-chatty art, then the alliance tab is styled as selected.
        ClearMessages();
        Singleton<cChatView>.Instance.ChatRef.sendChatTextLbl.GetComponent<UIInput>().value = string.Empty;
        this.LeftAlignScroll();
        NGUITools.SetActive(this.chatRef.notFeelingChattyBubble.gameObject, false);
        NGUITools.SetActive(this.chatRef.notFeelingChattyWitch.gameObject, false);
        // The selected tab gets the selectedTab sprite and the selected text colour; the other tab
        // gets normalTab and white.
        this.chatRef.worldTab.GetComponent<UIButton>().normalSprite = "normalTab";
        this.chatRef.worldTabLbl.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
        this.chatRef.worldTabLbl.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
        this.chatRef.alliesTab.GetComponent<UIButton>().normalSprite = "selectedTab";
        this.chatRef.allianceTabLbl.GetComponent<UILabel>().color = GenericHelper.GetSelectedTabTextColor();
        this.chatRef.allianceTabLbl.GetComponent<UIButton>().defaultColor = new Color(0.46f, 0.404f, 0.212f, 1f);
    }

    public void WorldChatClicked()
    {
        if (currentTab == CurrentTab.World)
        {
            return;
        }
        currentTab = CurrentTab.World;
        ClearMessages();
        Singleton<cChatView>.Instance.ChatRef.sendChatTextLbl.GetComponent<UIInput>().value = string.Empty;
        this.LeftAlignScroll();
        // Bubble and witch are hidden first and shown again only for players below level 10 with
        // world chat enabled, so after a switch they appear only under that condition.
        NGUITools.SetActive(this.chatRef.notFeelingChattyBubble.gameObject, false);
        NGUITools.SetActive(this.chatRef.notFeelingChattyWitch.gameObject, false);
        if (Singleton<cData>.Instance.PlayerData.Level < 10 && Singleton<cData>.Instance.GameData.IsWorldChatEnable)
        {
            NGUITools.SetActive(this.chatRef.notFeelingChattyBubble.gameObject, true);
            NGUITools.SetActive(this.chatRef.notFeelingChattyWitch.gameObject, true);
        }
        this.chatRef.worldTab.GetComponent<UIButton>().normalSprite = "selectedTab";
        this.chatRef.worldTabLbl.GetComponent<UIButton>().defaultColor = GenericHelper.GetSelectedTabTextColor();
        this.chatRef.worldTabLbl.GetComponent<UILabel>().color = new Color(0.46f, 0.404f, 0.212f, 1f);
        this.chatRef.alliesTab.GetComponent<UIButton>().normalSprite = "normalTab";
        this.chatRef.allianceTabLbl.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
        this.chatRef.allianceTabLbl.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
        // cChat is asked for world chat only after the view has been reset.
        Singleton<cChat>.Instance.ShowWorldChat();
    }

    public void ClearMessages()
    {
        if (this.chatRef.chatGrid == null)
        {
            return;
        }
        // Destroy is deferred to the end of the frame, so the children are still in the table
        // until then; repositionNow asks the table to lay itself out again on a later update.
        List<Transform> children = this.chatRef.chatGrid.GetComponent<UITable>().GetChildList();
        foreach (Transform child in children)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
        this.chatRef.chatGrid.repositionNow = true;
    }

    public void SetUserInfoData(string username, string level)
    {
        this.chatRef.usernameLbl.text = username;
        this.chatRef.userLevelLbl.text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ": " + level.ToString();
        // Gifts left are the allowed maximum minus gifts already sent, for example 5 - 2 = 3,
        // inserted as FMT_GIFTS into the KEY_LEFT string.
        int numberOfAllowedGifts = Singleton<cData>.Instance.GameData.MaxGiftSendAllowed - Singleton<cData>.Instance.PlayerData.SendGiftCount;
        Dictionary<string, string> giftMessageParameters = new Dictionary<string, string>();
        giftMessageParameters.Add("FMT_GIFTS", numberOfAllowedGifts.ToString());
        this.chatRef.giftCountBtnLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_LEFT", giftMessageParameters);
        LocalizeUserInfoDialog();
        NGUITools.SetActive(this.chatRef.userInfoDialog.gameObject, true);
        // The dialog is pushed on the view stack with CloseUserInfoDialog as its close action.
        Singleton<cViewStack>.Instance.PushView(this.chatRef.userInfoDialog.gameObject, new Action(Singleton<cChat>.Instance.CloseUserInfoDialog));
    }

    public void LocalizeUserInfoDialog()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_SCOUT", this.chatRef.scoutBtnLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_PRIVATEMESSAGE", this.chatRef.pmBtnLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_REPORT", this.chatRef.reportBtnLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_IGNORE", this.chatRef.ignoreBtnLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_SEND_GIFT", this.chatRef.giftBtnLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_CHAMPIONS", this.chatRef.championsBtnLbl);
    }

    public void KickOffShowChatMessages()
    {
        NGUITools.SetActive(this.chatRef.sendChatBtnLbl.gameObject, true);
        NGUITools.SetActive(this.chatRef.sendChatTextLbl.gameObject, true);
        // Tab 1 shows the latest world messages. If world chat is off, it shows a single type 2
        // line with the settings hint (no name or badge) and hides the text input. Any other tab
        // shows the alliance messages.
        if (Singleton<cChat>.Instance.ActiveTab == 1)
        {
            if (Singleton<cData>.Instance.GameData.IsWorldChatEnable)
            {
                this.DisplayChat(Singleton<cChat>.Instance.GetLatestChatArray());
            }
            else
            {
                this.ShowChatMessage(string.Empty, string.Empty, Singleton<cLocale>.Instance.GetString("KEY_ENABLE_CHAT_FROM_SETTINGS"), "2", 0);
                this.chatRef.chatGrid.repositionNow = true;
                this.chatRef.chatScroll.ResetPosition();
                NGUITools.SetActive(this.chatRef.sendChatTextLbl.gameObject, false);
            }
        }
        else
        {
            this.DisplayChat(Singleton<cChat>.Instance.GetAllianceChatArray());
        }
    }

    /// <summary>
    /// Hides the loader, then appends one bubble per entry in list order, and lays out the grid and
    /// resets the scroll once at the end.
    /// </summary>
    public void DisplayChat(List<object> receivedChatList)
    {
        this.HideLoader();
        string username = null;
        string testMessage = null;
        string message = null;
        string messageType = "0";
        int i = 0;
        while (i < receivedChatList.Count)
        {
            Dictionary<string, object> messageObject = receivedChatList[i] as Dictionary<string, object>;
            // The i28 value is what ShowChatMessage receives as its level argument.
            testMessage = GenericHelper.GetStringFromDictionary(messageObject, "i28");
            messageType = GenericHelper.GetStringFromDictionary(messageObject, "i447");
            // Types 2 and 3 carry localized alerts: the text is picked from i3331 inside i371 by
            // the user's language, filled with the i3332 arguments through string.Format when
            // present, and the name is picked from i31 the same way. Other types read name and
            // text directly.
            if (messageType == "2" || messageType == "3")
            {
                Dictionary<string, object> alertDictionary = GenericHelper.GetDictionary("i371", messageObject);
                message = GenericHelper.GetStringFromDictionary(GenericHelper.GetDictionary("i3331", alertDictionary), Singleton<cLocale>.Instance.userLanguage);
                if (GenericHelper.GetList("i3332", alertDictionary) != null)
                {
                    message = string.Format(message, GenericHelper.GetList("i3332", alertDictionary).ToArray());
                }
                username = GenericHelper.GetStringFromDictionary(GenericHelper.GetDictionary("i31", messageObject), Singleton<cLocale>.Instance.userLanguage);
            }
            else
            {
                username = GenericHelper.GetStringFromDictionary(messageObject, "i31");
                message = GenericHelper.GetStringFromDictionary(messageObject, "i371");
            }
            // A tier of 0 or below makes SetVipBadge hide the badge.
            int tierNumber = GenericHelper.GetInt("i3290", messageObject);
            string messageToBeWrapped = message;
            this.ShowChatMessage(username, testMessage, messageToBeWrapped, messageType, tierNumber);
            List<Transform> children = this.chatRef.chatGrid.GetComponent<UITable>().GetChildList();
            int length = children.Count;
            // At most one bubble is removed per message; it is detached before the deferred
            // Destroy, so the child count drops at once.
            if (length > Singleton<cData>.Instance.GameData.ChatBufferSize)
            {
                int size = length - Singleton<cData>.Instance.GameData.ChatBufferSize;
                Transform first = this.chatRef.chatGrid.transform.GetChild(0);
                first.parent = null;
                UnityEngine.Object.Destroy(first.gameObject);
                children = this.chatRef.chatGrid.GetComponent<UITable>().GetChildList();
                length = children.Count;
                size = length - Singleton<cData>.Instance.GameData.ChatBufferSize;
            }
            i++;
        }
        this.chatRef.chatGrid.Reposition();
        this.chatRef.chatScroll.ResetPosition();
    }

    /// <summary>
    /// Builds "name:text" with optional NGUI colour codes before each part. For example, Player,
    /// hi, [bbbb77] and [f4ecc7] give [bbbb77]Player:[f4ecc7]hi; null colours become empty.
    /// </summary>
    private string ConstructMessage(string playerName, string message, string nameColor = null, string messageColor = null)
    {
        nameColor = ((nameColor == null) ? string.Empty : nameColor);
        messageColor = ((messageColor == null) ? string.Empty : messageColor);
        return nameColor + playerName + ":" + messageColor + message;
    }

    public void ShowChatMessage(string playerName, string level, string message, string messageType, int tierNumber)
    {
        // Instantiates the cached prefab and adds it as the last child of the grid, at its origin
        // and unit scale.
        GameObject bubbble = UnityEngine.Object.Instantiate(CachedChatMessageObject()) as GameObject;
        rChatMessage chatItemRef = bubbble.GetComponent<rChatMessage>();
        UILabel chatMessageLblRef = chatItemRef.chatMessageLbl.gameObject.GetComponent<UILabel>();
        // This uncoloured text is replaced below for player messages and kept for alert types 2
        // and 3.
        chatItemRef.chatMessageLbl.text = this.ConstructMessage(playerName, message);
        bubbble.transform.parent = this.chatRef.chatGrid.transform;
        bubbble.transform.localScale = new Vector3(1f, 1f, 1f);
        bubbble.transform.localPosition = new Vector3(0f, 0f, 0f);
        Color labelColor = Color.white;
        string colorOdd = "[c8f4c7]";
        string colorEven = "[f4ecc7]";
        string colorName = "[bbbb77]";
        UISprite vipTierIcon = chatItemRef.vipTierIcon.GetComponent<UISprite>();
        if (messageType != "2" && messageType != "3")
        {
            chatItemRef.username = playerName;
            chatItemRef.level = level;
            SetVipBadge(chatItemRef, tierNumber);
            // Even counts use colorEven and odd counts use colorOdd, so successive player lines
            // alternate; alert lines do not advance the counter.
            if (this.previousMessageColor % 2 == 0)
            {
                chatItemRef.chatMessageLbl.text = this.ConstructMessage(playerName, message, colorName, colorEven);
            }
            else
            {
                chatItemRef.chatMessageLbl.text = this.ConstructMessage(playerName, message, colorName, colorOdd);
            }
            this.previousMessageColor++;
        }
        else
        {
            // Alert bubbles get an empty username and level, a hidden tier icon, and orange text.
            chatItemRef.username = string.Empty;
            chatItemRef.level = string.Empty;
            vipTierIcon.gameObject.SetActive(false);
            labelColor = new Color(0.98f, 0.55f, 0.007f, 1f);
        }
        // The label colour and the button's default colour are set to the same value.
        chatItemRef.chatMessageLbl.color = labelColor;
        UIButton chatMessageBtn = chatMessageLblRef.gameObject.GetComponent<UIButton>();
        chatMessageBtn.defaultColor = labelColor;
    }

    /// <summary>
    /// A tier above 0 shows the badge group with the tier number and a sprite named badge_ plus the
    /// i3259 value from that tier's VIP settings entry, scaled to 0.8 of its pixel-perfect size;
    /// otherwise the group is hidden.
    /// </summary>
    private void SetVipBadge(rChatMessage chatItemRef, int tierNumber)
    {
        string prefBadgeColor = "badge_";
        if (tierNumber > 0)
        {
            NGUITools.SetActive(chatItemRef.vipTierIcon.transform.parent.gameObject, true);
            Dictionary<string, object> vipDictionary = GenericHelper.GetDictionary(tierNumber.ToString(), Singleton<cData>.Instance.GameData.VipSettingsDictionary);
            chatItemRef.vipTierLbl.text = tierNumber.ToString();
            chatItemRef.vipTierIcon.spriteName = prefBadgeColor + GenericHelper.GetString("i3259", vipDictionary);
            chatItemRef.vipTierIcon.MakePixelPerfect();
            chatItemRef.vipTierIcon.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        }
        else
        {
            NGUITools.SetActive(chatItemRef.vipTierIcon.transform.parent.gameObject, false);
        }
    }

    /// <summary>
    /// Loads the chatMessage prefab on the first call and returns the same object until Close
    /// clears it.
    /// </summary>
    public UnityEngine.Object CachedChatMessageObject()
    {
        if (this.chatMessageCell == null)
        {
            this.chatMessageCell = Resources.Load("chatMessage");
        }
        return this.chatMessageCell;
    }

    public void CallSaveServerPrefs()
    {
        Singleton<cData>.Instance.GameData.SaveIgnoredPlayersPrefs();
    }
}
