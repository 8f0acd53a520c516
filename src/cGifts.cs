/*
 * Keeps the player's received gifts, supplies and VIP gifts in three dictionaries keyed by id, and
 * drives the gift shop view and the gift icon on the home scene from them. Server lists are merged
 * in by the ProcessReceived methods, which skip ids already held, and CheckGiftSupplyExpiry prunes
 * entries whose expiry sorts before the game timer. Sending and opening go through cGiftsServer,
 * whose success callbacks check the i8 status and then call SendGiftComplete, SendSupplyComplete
 * or OpenPackageComplete here. localGiftCount is reset to the gift dictionary's count after each
 * change this class makes to that dictionary, and GetGiftWindowSizeToRetrieve uses it to size the
 * next fetch.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Singleton pattern;
/// </summary>
public class cGifts : Singleton<cGifts> {
	
	protected cGifts() {
		
	}
	
	/// <summary>
	/// Highest supply timestamp merged so far; ProcessReceivedSupplies only raises it through
	/// Math.Max, and the setter lets callers reset it.
	/// </summary>
	public int LatestSupplyTimeStamp {
		get {
			return latestSupplyTimeStamp;
		}
		set {
			latestSupplyTimeStamp = value;
		}
	}
	
	public int LatestGiftTimeStamp {
		get {
			return latestGiftTimeStamp;
		}
		set {
			latestGiftTimeStamp = value;
		}
	}
	
	
	/// <summary>
	/// Mirrors giftDictionary.Count after each change made here, but the public setter can make it
	/// differ until the next such change.
	/// </summary>
	public int LocalGiftCount {
		get {
			return localGiftCount;	
		}
		set {
			localGiftCount = value;
		}
	}
	
	int latestSupplyTimeStamp = 0;
	int localGiftCount = 0;
	int latestGiftTimeStamp = 0;
	
	/// <summary>
	/// Values are mGiftSupply objects stored as object, so readers cast them back with as.
	/// </summary>
	protected Dictionary<string, object> giftDictionary = new Dictionary<string, object>();
	protected Dictionary<string, object> supplyDictionary = new Dictionary<string, object>();
	protected Dictionary<string, object> vipGiftDictionary = new Dictionary<string, object>();

	/// <summary>
	/// Opens the gift shop for player to use
	/// </summary>
	public void OpenGiftShop() {
		// The UI-open flag on cIso is set when the shop opens and cleared again in CloseGiftShop.
		cGiftsView.Instance.Open();
		cIso.Instance.isUIOpen = true;
	}
	
	/// <summary>
	/// Closes the gift shop
	/// </summary>
	public void CloseGiftShop() {
		cIso.Instance.isUIOpen = false;
    	cGiftsView.Instance.Close();
		// Memory is freed only after the view has been closed.
		GenericHelper.FreeMemory();
	}
	
	/// <summary>
	/// Gets the gift window size to retrieve from server.
	/// </summary> 
	public int GetGiftWindowSizeToRetrieve() {
		// Not clamped: with a window of 20 and 15 local gifts this asks for 5, but it goes
		// negative if the local count exceeds the window.
		return cData.Instance.GameData.MaxGiftDisplayWindow - localGiftCount;
	}

	/// <summary>
	/// checks the received supplies/gift ,if supply or gift has expired ,they will be removed from the gift shop list.
	/// When all supplies/gifts have expired, gift icon will be removed from the homebase
	/// </summary> 
    public void CheckGiftSupplyExpiry() {
		// Set when any entry is removed in either pass, and used to decide whether the home icon
		// may be hidden.
		bool removeSupply = false;
		// Expired ids are collected first and removed afterwards, because removing from a
		// Dictionary while enumerating it throws InvalidOperationException.
		ArrayList toBeRemoved = new ArrayList();
		if (supplyDictionary.Count > 0) {
			foreach (KeyValuePair<string, object> keyAndValue in supplyDictionary) {
				var gift = keyAndValue.Value as mGiftSupply;
				string customExpiryDate = gift.Expiry;
				var serverTime = cData.Instance.GameData.GameTimer;
				// This is a string comparison of Expiry against the timer's string form, not a
				// numeric one.
				if (customExpiryDate.CompareTo(serverTime.ToString()) < 0) {
					toBeRemoved.Add(gift.GiftSupplyId);
				}
			}
		}

		foreach (string giftID in toBeRemoved) {
			supplyDictionary.Remove(giftID);
			removeSupply = true;
			// The shop view is updated only while its game object is active; otherwise only the
			// data is pruned.
			if (cGiftsView.Instance.gameObject != null && cGiftsView.Instance.gameObject.activeSelf) {
				cGiftsView.Instance.RemoveGiftFromDisplay(giftID);
			}
		}
		// The same list is reused for the gift pass, so it must be emptied of supply ids first.
		toBeRemoved.Clear();
		if (giftDictionary.Count > 0) {
			foreach (KeyValuePair<string, object> keyAndValue in giftDictionary) {
				var gift = keyAndValue.Value as mGiftSupply;
				string customExpiryDate = gift.Expiry;
				var serverTime = cData.Instance.GameData.GameTimer;
				if (customExpiryDate.CompareTo(serverTime.ToString()) < 0) {
					toBeRemoved.Add(gift.GiftSupplyId);
				}
			}
		}

		foreach (string giftID in toBeRemoved) {
			giftDictionary.Remove(giftID);
			// Keeps the local gift count in step, since it sizes the next server fetch.
			localGiftCount = giftDictionary.Count;
			removeSupply = true;
			if (cGiftsView.Instance.gameObject != null && cGiftsView.Instance.gameObject.activeSelf) {
				cGiftsView.Instance.RemoveGiftFromDisplay(giftID);
			}
		}

		// RemoveGiftIconOnIso hides the icon only if all three dictionaries are now empty.
		if (removeSupply) {
			RemoveGiftIconOnIso();
		}
	}
	
	/// <summary>
	/// store the received supplies in store.
	/// </summary> 
	public void ProcessReceivedSupplies(Dictionary<string, object> receivedSupplyList) 
	{
		if (receivedSupplyList.Count > 0) 
		{
			foreach (KeyValuePair<string, object> item in receivedSupplyList) 
			{
				// Ids already held are skipped without updating the stored entry, so receiving the
				// same list twice adds nothing.
				if (!supplyDictionary.ContainsKey(item.Key)) 
				{
					// A direct cast, so a value that is not a dictionary throws here; the VIP path
					// uses as instead.
					var giftSupplyObject = new mGiftSupply((Dictionary<string, object>) item.Value);	
					supplyDictionary.Add(item.Key, giftSupplyObject);
					// For example, timestamps 100 and 250 arriving while the latest is 200 leave
					// it at 250.
					latestSupplyTimeStamp = Math.Max(latestSupplyTimeStamp, GenericHelper.IntValue(giftSupplyObject.Timestamp));
				}
			}
		}

		// The icon is shown whenever supplies are held, even if nothing new arrived.
		if (supplyDictionary.Count > 0) 
		{
			cIso.Instance.ShowGiftIcon();	
		}
	}
	
	/// <summary>
	/// store the received gifts
	/// </summary> 
	public void ProcessReceivedGifts(Dictionary<string, object> receivedGiftList) 
	{
		if (receivedGiftList.Count > 0) 
		{
			foreach (KeyValuePair<string, object> item in receivedGiftList) 
			{
				if (!giftDictionary.ContainsKey(item.Key)) 
				{
					var giftObject = new mGiftSupply((Dictionary<string, object>) item.Value);
					giftDictionary.Add(item.Key, giftObject);
					latestGiftTimeStamp = Math.Max(latestGiftTimeStamp, GenericHelper.IntValue(giftObject.Timestamp));
				}
			}
		}
		// Refreshed even for an empty list, so the count always matches the dictionary after this
		// call.
		localGiftCount = giftDictionary.Count;
		if (localGiftCount > 0) 
		{
			cIso.Instance.ShowGiftIcon();
		}
	}
	
	/// <summary>
	/// store the received VIP gifts
	/// </summary> 
	public void ProcessReceivedVipGifts(Dictionary<string, object> receivedVipGiftList) 
	{
		// A null list is tolerated here, and VIP entries do not move any timestamp.
		if (receivedVipGiftList != null && receivedVipGiftList.Count > 0) 
		{
			foreach (KeyValuePair<string, object> item in receivedVipGiftList) 
			{
				if (!vipGiftDictionary.ContainsKey(item.Key)) 
				{
					var giftObject = new mGiftSupply(item.Value as Dictionary<string, object>);
					vipGiftDictionary.Add(item.Key, giftObject);	
				}
			}
		}
		
		if (vipGiftDictionary.Count > 0) {
			cIso.Instance.ShowGiftIcon();	
		}
	}
	
	/// <summary>
	/// Sends back gift or supply to the person from which it was received
	/// </summary> 
	public void SendBackGift(mGiftSupply gift) 
	{
		// Type 1 is sent back as a supply; any other value is sent back as a gift.
		string username = gift.SenderName;
		int type = GenericHelper.IntValue(gift.Type);
		SNSLoader.Instance.Show();
		// CloseGiftOpened dereferences the opened-gift view, so one must exist when sending back.
		CloseGiftOpened();
		if (type == 1) 
		{
			SendSupply(username);
		}
		else 
		{
			SendGift(username);
		}
	}
	
	/// <summary>
	/// Sends the gift to the passed username
	/// </summary>
	public void SendGift(string username) {
		// The result comes back through cGiftsServer.SendGiftComplete, which hides the loader and
		// forwards to SendGiftComplete here only on status 5005.
		cGiftsServer.Instance.SendGift(username);
	}
	
	/// <summary>
	/// Call back method for sending gift.
	/// </summary>
	public void SendGiftComplete(Dictionary<string, object> responseDict) 
	{
		// Three error keys are checked in order; the first one holding 5002 shows its dialog and
		// returns, so no user data update, sound or goal update happens.
		string errorCode;
		errorCode = GenericHelper.GetString("i546", responseDict);
		if (errorCode == "5002") 
		{
			cCommonDialog.Instance.Show("KEY_GIFT_LIMIT_REACHED", "KEY_CHAT_GIFT_LIMIT_REACHED", cCommonDialog.dialogButtonType.Ok);
			return;
		}
		
		errorCode = GenericHelper.GetString("i3400", responseDict);
		if (errorCode == "5002") 
		{
			cCommonDialog.Instance.Show("KEY_GIFT_LIMIT_REACHED", "KEY_GIFT_LIMIT_CURRENT_PERSON_REACHED", cCommonDialog.dialogButtonType.Ok);
			return;
		}

		errorCode = GenericHelper.GetString("i558", responseDict);
		if (errorCode == "5002") 
		{
			cCommonDialog.Instance.Show("KEY_GIFT_LIMIT_REACHED", "KEY_GIFT_NO_MORE_TO_CURRENT_TODAY", cCommonDialog.dialogButtonType.Ok);
			return;
		}
		
		// Player data is merged only when i4 holds a dictionary.
		Dictionary<string, object> playerDict = GenericHelper.GetValue<string, object>(responseDict, "i4") as Dictionary<string, object>;
		if (playerDict != null) 
		{
			cData.Instance.UpdateUserData(playerDict, true);
		}
		
		// The success text fills FMT_NAME with the name returned under i31.
		Dictionary<string, string> replace = new Dictionary<string, string>();
		string invitee = GenericHelper.GetString("i31",responseDict);
		replace.Add("FMT_NAME", invitee);
		cCommonDialog.Instance.ShowText(cLocale.Instance.GetString("KEY_SUCCESS"),cLocale.Instance.GetStringWithFormat("KEY_GIFT_SUCCESSFULLY_SENT",replace),cCommonDialog.dialogButtonType.Ok);
		cAudio.Instance.PlaySfxGiftSent();
		// Goal progress is updated only after a successful send.
		CheckGoals(responseDict);
	}

	/// <summary>
	/// Update the sendback gift count,if goals is active.
	/// </summary>
	/// <param name="dictionary">dictionary.</param>
	private void CheckGoals(Dictionary<string, object> dictionary) {
		// With the gift shop open a send counts as a send-back goal; otherwise the count is
		// computed from the i711 summary, and nothing happens if that is missing or empty.
		if(cGiftsView.Instance.isOpen) {
			cGoalsUpdate.Instance.Update_GOAL_GIFTS_SENDBACK();
		} else {
			Dictionary<string, object> sendGiftSummery = GenericHelper.GetDictionary("i711", dictionary);
			if (sendGiftSummery != null && sendGiftSummery.Count > 0)   {
				int totalOpenGift = GenericHelper.GetInt("i551", sendGiftSummery);
				totalOpenGift = totalOpenGift >0 ? totalOpenGift : 0;
				// For example, i551 of 2 and MaxGiftOpenAllowed of 3 give 6; with
				// MaxGiftSendAllowed 10 and SendGiftCount 4, 6 are left, so 4 is added for 10.
				int extraGiftCount = totalOpenGift * cData.Instance.GameData.MaxGiftOpenAllowed;
				int giftSendLeft = cData.Instance.GameData.MaxGiftSendAllowed -  cData.Instance.PlayerData.SendGiftCount;
				if(giftSendLeft > 0) {
					extraGiftCount += cData.Instance.PlayerData.SendGiftCount;
				}
				// Only the World and Alliance tabs report the count; any other tab reports
				// nothing.
				if (cChatView.Instance.currentTab == cChatView.CurrentTab.World) {
					cGoalsUpdate.Instance.Update_GOAL_GIFTS(extraGiftCount);
				} else if (cChatView.Instance.currentTab == cChatView.CurrentTab.Alliance) {
					cGoalsUpdate.Instance.Update_GOAL_GIFTS_ALLIANCE(extraGiftCount);
				}
			}
		}
	}
	
	/// <summary>
	/// Sends the supply to the passed username
	/// </summary>
	public void SendSupply(string username) {
		// The result comes back through cGiftsServer.SendSupplyComplete, which forwards here only
		// on status 5005.
		cGiftsServer.Instance.SendSupply(username);
	}
	
	
	/// <summary>
	/// Call back method for sending supplies.
	/// </summary>
	public void SendSupplyComplete(Dictionary<string, object> responseDict) 
	{
		// As for gifts, the first error key holding 5002 shows its dialog and stops the success
		// path.
		string errorCode;
		errorCode = GenericHelper.GetString("i525", responseDict);
		if (errorCode == "5002") 
		{
			cCommonDialog.Instance.Show("KEY_ERROR", "KEY_NOT_IN_ALLIANCE", cCommonDialog.dialogButtonType.Ok);
			return;
		}
		errorCode = GenericHelper.GetString("i544", responseDict);
		if (errorCode == "5002") {
			// The limit in the message depends on guild rank and war points through the alliance
			// settings.
			int giftLimit = cData.Instance.GameData.AllianceSettings.getOpenSupplyCount(cData.Instance.PlayerData.GuildRank,cData.Instance.PlayerData.GuildWarPoints);
			Dictionary<string, string> replace = new Dictionary<string, string>();
			replace.Add("FMT_SUPPLIES",giftLimit.ToString());
			cCommonDialog.Instance.Show("KEY_ERROR", cLocale.Instance.GetStringWithFormat("KEY_SUPPLY_LIMIT_REACHED_INFO",replace), cCommonDialog.dialogButtonType.Ok);
			return;
		}
		
		errorCode = GenericHelper.GetString("i545", responseDict);
		if (errorCode == "5002") 
		{
			cCommonDialog.Instance.Show("KEY_ERROR", "KEY_DUPLICATE_SUPPLY", cCommonDialog.dialogButtonType.Ok);
			return;
		}
		
		Dictionary<string, object> playerDict = GenericHelper.GetValue<string, object>(responseDict, "i4") as Dictionary<string, object>;
		if (playerDict != null) 
		{
			cData.Instance.UpdateUserData(playerDict, true);
		}
		
		Dictionary<string, string> replace2 = new Dictionary<string, string>();
		string invitee = GenericHelper.GetString("i31",responseDict);
		replace2.Add("FMT_NAME",invitee);
		cCommonDialog.Instance.ShowText(cLocale.Instance.GetString("KEY_SUCCESS"),cLocale.Instance.GetStringWithFormat("KEY_SUPPLY_SUCCESSFULLY_SENT",replace2),cCommonDialog.dialogButtonType.Ok);
		cAudio.Instance.PlaySfxGiftSent();
	}
	
	/// <summary>
	/// Opens the package.
	/// </summary>
	/// <param name='supplyId'>
	/// Supply identifier.
	/// </param>
	public void OpenPackage(string supplyId) {
		// Sent as a GET; cGiftsServer runs its own membership, limit and expiry checks before
		// calling OpenPackageComplete here.
		cGiftsServer.Instance.OpenPackage(supplyId);
	}
	
	
	/// <summary>
	/// Call back method for opening package
	/// </summary>
	public void OpenPackageComplete(Dictionary<string, object> responseDict) {
		cAudio.Instance.PlaySfxOpenGift();
		// The opening sound plays first, so it plays even if no id comes back and nothing else
		// happens.
		string supplyId = GenericHelper.GetString("i562", responseDict);
		if (supplyId != null) {
			// Stays an empty object if the id is in no dictionary, and the open dialog is still
			// shown with it.
			mGiftSupply giftSupply = new mGiftSupply();
			// Dictionaries are searched gift, then supply, then VIP, and the entry is removed from
			// the first that holds it.
			if (giftDictionary.ContainsKey(supplyId)) {
				giftSupply = GenericHelper.GetValue<string, object>(giftDictionary, supplyId) as mGiftSupply;
				giftDictionary.Remove(supplyId);
				localGiftCount = giftDictionary.Count;
			} else if (supplyDictionary.ContainsKey(supplyId)) {
				giftSupply = GenericHelper.GetValue<string, object>(supplyDictionary, supplyId) as mGiftSupply;
				supplyDictionary.Remove(supplyId);
			} else if (vipGiftDictionary.ContainsKey(supplyId)) {
				giftSupply = GenericHelper.GetValue<string, object>(vipGiftDictionary, supplyId) as mGiftSupply;
				vipGiftDictionary.Remove(supplyId);
			}
			
			// Called after the removal so the icon hides once the last package is opened.
			RemoveGiftIconOnIso();
			cGiftsView.Instance.RemoveGiftFromDisplay(supplyId);
			cGiftsView.Instance.ShowOpenGiftDialog(giftSupply, responseDict);
			cGiftsView.Instance.UpdateGiftSupplyOpened();
		}
	}

	/// <summary>
	/// Update the player data after no of supply of gift is open.
	/// </summary>
	public void UpdateGiftView() {
		// Refreshes the opened counters first, then rebuilds the cards.
		cGiftsView.Instance.UpdateGiftSupplyOpened();
		DisplayGifts();	
	}

	/// <summary>
	/// Displays the gifts.
	/// </summary>
	public void DisplayGifts() {
		// VIP cards are created first, then supplies, then gifts.
		CreateGiftCard(vipGiftDictionary, true);
		CreateGiftCard(supplyDictionary);
		CreateGiftCard(giftDictionary);

		// Two cards or fewer are centred and more are left-aligned; for example one VIP and one
		// supply give 2 and are centred, while a third card switches to left.
		if((vipGiftDictionary.Count + supplyDictionary.Count + giftDictionary.Count) <= 2 ) {
			cGiftsView.Instance.GiftRef.giftScroll.contentPivot = UIWidget.Pivot.Center;
			cGiftsView.Instance.GiftRef.giftGrid.pivot = UIWidget.Pivot.Center;
		} else {
			cGiftsView.Instance.GiftRef.giftScroll.contentPivot = UIWidget.Pivot.Left;
			cGiftsView.Instance.GiftRef.giftGrid.pivot = UIWidget.Pivot.Left;
		}

		// The scroll position is reset after the pivot change so the new alignment takes effect.
		cGiftsView.Instance.GiftRef.giftScroll.ResetPosition();
	}
	
	/// <summary>
	/// Creats the gift card.
	/// </summary>
	private void CreateGiftCard(Dictionary<string,object> giftDict, bool vipGifts = false) {
		if (giftDict == null || giftDict.Count == 0) {
			return;
		}
		// VIP entries are ordered by tier, the others by quality and expiry.
		var sortedGifts = vipGifts == true ? GenericHelper.SortOnVipTier(giftDict) : GenericHelper.SortOnQualityExpiry(giftDict);
		foreach (mGiftSupply giftSupply in sortedGifts) {
			cGiftsView.Instance.CreateGiftCard(giftSupply);
		}
	}
	
	/// <summary>
	/// Opens the gift.
	/// </summary>
	public void OpenGift(mGiftSupply giftSupply) {
		// A null id does nothing, and no loader is shown.
		string supplyId = giftSupply.GiftSupplyId;
		int type = GenericHelper.IntValue(giftSupply.Type);
		if (supplyId != null) {
			SNSLoader.Instance.Show();
			// The id must be in the dictionary matching its type (2 for gifts, 1 for supplies, 4
			// for VIP); any other combination is reported as expired.
			if (giftDictionary.ContainsKey(supplyId) && type == 2) {
			// For example, MaxGiftOpenAllowed 5 and OpenGiftCount 5 give 0, so the limit dialog is
			// shown and no request is sent.
			int giftLimit = cData.Instance.GameData.MaxGiftOpenAllowed - cData.Instance.PlayerData.OpenGiftCount;

            	if(giftLimit <= 0) {
					giftLimit = 0;
				}
				if (giftLimit > 0) {
					OpenPackage(supplyId);
				} else {
					// The loader shown above is hidden on every path that does not reach the
					// server; on the server path cGiftsServer hides it in its callbacks.
					SNSLoader.Instance.Hide();
					cCommonDialog.Instance.Show("KEY_GIFT_LIMIT_REACHED", "KEY_GIFT_OPEN_LIMIT_REACHED", cCommonDialog.dialogButtonType.Ok);
				}
			} else if (supplyDictionary.ContainsKey(supplyId) && type == 1) {
				// Opening supplies is capped by the rank- and war-point-based allowance minus
				// OpenSupplyCount.
				int giftLimit = cData.Instance.GameData.AllianceSettings.getOpenSupplyCount(cData.Instance.PlayerData.GuildRank,cData.Instance.PlayerData.GuildWarPoints);
				int giftsOpenLeft = giftLimit - cData.Instance.PlayerData.OpenSupplyCount;
				if (giftsOpenLeft <= 0) {
					giftsOpenLeft = 0;
				}
				if (giftsOpenLeft > 0) {
					OpenPackage(supplyId);
				} else {
					SNSLoader.Instance.Hide();
					cCommonDialog.Instance.Show("KEY_SUPPLY_LIMIT_REACHED_HEADER", "KEY_GIFT_OPEN_LIMIT_REACHED", cCommonDialog.dialogButtonType.Ok);
				}
			} else if (vipGiftDictionary.ContainsKey(supplyId) && type == 4) {
				// VIP packages have no client-side open limit.
				OpenPackage(supplyId);
			} else {
				SNSLoader.Instance.Hide();
				cCommonDialog.Instance.Show("KEY_EXPIRED", "KEY_PACKAGE_EXPIRED", cCommonDialog.dialogButtonType.Ok);
			}
		}
	}
	
	/// <summary>
	/// Closes the gift opened.
	/// </summary>
	public void CloseGiftOpened() {
		// The reference is cleared after Destroy so later code does not reach the destroyed view.
		UnityEngine.Object.Destroy(cGiftsView.Instance.GiftRef.giftOpenedView.gameObject);
		cGiftsView.Instance.GiftRef.giftOpenedView = null;
	}
	
	/// <summary>
	/// Removes the gift icon on iso.
	/// </summary>
	public void RemoveGiftIconOnIso() {
		bool isSupplyDictNull = (supplyDictionary == null) ? true : false;
		bool isGiftDictNull = (giftDictionary == null) ? true : false;
		bool isVipGiftNull = (vipGiftDictionary == null || vipGiftDictionary.Count == 0) ? true : false;
		bool isSuppliesEmpty = (supplyDictionary.Count == 0) ? true : false;
		bool isGiftEmpty = (giftDictionary.Count == 0) ? true : false;
		// Hides the icon only when all three dictionaries are empty; otherwise it is left as it
		// is, never shown from here.
		if ((isSupplyDictNull || isSuppliesEmpty) && (isGiftDictNull || isGiftEmpty) && isVipGiftNull) {
			cIso.Instance.HideGiftIcon();
			return;
		}
	}
}
