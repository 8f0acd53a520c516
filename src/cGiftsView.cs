using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The gift shop that cGifts drives: a scrolling row of package cards (VIP gifts, supplies from
/// alliance members, gifts), the counts of unopened packages and of opens left today, and the
/// opened package shown over the shop.
/// </summary>
public class cGiftsView : Singleton<cGiftsView>
{
	#region SINGLETON
	
	protected cGiftsView() { }
	
	#endregion
	//--------------------------------------
	#region PUBLIC_MEMBER_VARIABLES
	
	public bool isOpen = false;
	
	#endregion
	//--------------------------------------
	#region PRIVATE_MEMBER_VARIABLES
	
	/// <summary>
	/// The prefabs' names are not in the game's files; they are taken from their reference
	/// classes, rGifts, rGiftCard and rGiftOpened.
	/// </summary>
	private const string GIFTS_PREFAB_NAME = "Gifts";
	private const string GIFT_CARD_PREFAB_NAME = "GiftCard";
	private const string GIFT_OPENED_PREFAB_NAME = "GiftOpened";
	
	/// <summary>
	/// Package types, as cGifts.OpenGift tells them apart.
	/// </summary>
	private const int TYPE_SUPPLY = 1;
	private const int TYPE_VIP_GIFT = 4;
	
	private GameObject giftShop;
	private rGifts giftRef;
	
	/// <summary>
	/// The cards shown, by package id. Empty while the shop is closed.
	/// </summary>
	private Dictionary<string, rGiftCard> giftCards = new Dictionary<string, rGiftCard>();
	
	#endregion
	//--------------------------------------
	#region METHODS
	
	public void Open()
	{
		giftShop = Instantiate(Resources.Load(GIFTS_PREFAB_NAME)) as GameObject;
		giftShop.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		giftShop.transform.localPosition = Vector3.zero;
		giftShop.transform.localScale = Vector3.one;
		giftRef = giftShop.GetComponent<rGifts>();
		// Back runs the same close as the close button.
		Singleton<cViewStack>.Instance.PushView(giftShop, Singleton<cGifts>.Instance.CloseGiftShop);
		isOpen = true;
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_GIFTS_TITLE", giftRef.titleLbl);
		
		// Fills the counters and one card per package held.
		Singleton<cGifts>.Instance.UpdateGiftView();
	}
	
	/// <summary>
	/// The opened package, if any, goes with the shop. The HUD that the gift button hid comes back.
	/// </summary>
	public void Close()
	{
		Destroy(giftShop);
		giftShop = null;
		giftRef = null;
		giftCards.Clear();
		isOpen = false;
		
		Singleton<cHUD>.Instance.EnableHud(false);
	}
	
	/// <summary>
	/// One card for one package; cGifts.DisplayGifts calls it in the order the cards are shown.
	/// VIP gifts name their tier where the others name their sender, and do not expire.
	/// </summary>
	public void CreateGiftCard(mGiftSupply gift)
	{
		GameObject card = Instantiate(Resources.Load(GIFT_CARD_PREFAB_NAME)) as GameObject;
		card.transform.parent = giftRef.giftGrid.transform;
		card.transform.localPosition = Vector3.zero;
		card.transform.localScale = Vector3.one;
		// The card takes drags too, so it is pointed at the shop's scroll.
		card.GetComponent<UIDragScrollView>().scrollView = giftRef.giftScroll;
		
		rGiftCard cardRefs = card.GetComponent<rGiftCard>();
		cardRefs.gift = gift;
		int type = GenericHelper.IntValue(gift.Type);
		
		NGUITools.SetActive(cardRefs.supplyImage, type == TYPE_SUPPLY);
		NGUITools.SetActive(cardRefs.vipGiftImage, type == TYPE_VIP_GIFT);
		NGUITools.SetActive(cardRefs.giftImage, type != TYPE_SUPPLY && type != TYPE_VIP_GIFT);
		NGUITools.SetActive(cardRefs.expiryLbl.gameObject, type != TYPE_VIP_GIFT);
		
		if (type == TYPE_VIP_GIFT)
		{
			Singleton<cLocale>.Instance.SetLabelString("KEY_VIP_GIFT", cardRefs.titleLbl);
			// The placeholder's name is not in the game's files; FMT_NUMBER is taken from
			// gLocale's list.
			Dictionary<string, string> fmt = new Dictionary<string, string>();
			fmt.Add("FMT_NUMBER", gift.VipTier.ToString());
			cardRefs.senderLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_TIER_NUMBER", fmt);
		}
		else
		{
			Singleton<cLocale>.Instance.SetLabelString(type == TYPE_SUPPLY ? "KEY_SUPPLY_FROM" : "KEY_GIFT_FROM", cardRefs.titleLbl);
			cardRefs.senderLbl.text = gift.SenderName;
			cardRefs.expiryLbl.text = GetExpiryString(GenericHelper.IntValue(gift.Expiry) - Singleton<cData>.Instance.GameData.GameTimer);
		}
		
		giftCards.Add(gift.GiftSupplyId, cardRefs);
		giftRef.giftGrid.repositionNow = true;
		UpdateUnopenedCounts();
	}
	
	/// <summary>
	/// Takes an opened or expired package's card out of the row. A package with no card (the shop
	/// is closed) is left alone.
	/// </summary>
	public void RemoveGiftFromDisplay(string giftId)
	{
		rGiftCard cardRefs;
		if (!giftCards.TryGetValue(giftId, out cardRefs))
		{
			return;
		}
		
		giftCards.Remove(giftId);
		// NGUITools.Destroy takes the card out of the grid at once, so the grid does not lay out
		// the destroyed card before the end of the frame.
		NGUITools.Destroy(cardRefs.gameObject);
		giftRef.giftGrid.repositionNow = true;
		UpdateUnopenedCounts();
	}
	
	/// <summary>
	/// Credits the package: the reply's player data ("i4") carries the new gold and gems and the
	/// new open counts, and what the package held is read from the difference in gold and gems.
	/// The opened package is shown over the shop, with a send-back button for a package from a
	/// player.
	/// </summary>
	public void ShowOpenGiftDialog(mGiftSupply gift, Dictionary<string, object> response)
	{
		int goldBefore = Singleton<cData>.Instance.PlayerData.Gold;
		int gemsBefore = Singleton<cData>.Instance.PlayerData.Gems;
		Singleton<cData>.Instance.UpdateUserData(GenericHelper.GetDictionary("i4", response), true);
		int gold = Singleton<cData>.Instance.PlayerData.Gold - goldBefore;
		int gems = Singleton<cData>.Instance.PlayerData.Gems - gemsBefore;
		
		GameObject opened = Instantiate(Resources.Load(GIFT_OPENED_PREFAB_NAME)) as GameObject;
		opened.transform.parent = giftShop.transform;
		opened.transform.localPosition = Vector3.zero;
		opened.transform.localScale = Vector3.one;
		giftRef.giftOpenedView = opened.GetComponent<rGiftOpened>();
		rGiftOpened openedRefs = giftRef.giftOpenedView;
		openedRefs.gift = gift;
		int type = GenericHelper.IntValue(gift.Type);
		
		if (type == TYPE_VIP_GIFT)
		{
			Singleton<cLocale>.Instance.SetLabelString("KEY_VIP_GIFT", openedRefs.titleLbl);
		}
		else
		{
			Dictionary<string, string> nameFmt = new Dictionary<string, string>();
			nameFmt.Add("FMT_NAME", gift.SenderName);
			openedRefs.titleLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat(type == TYPE_SUPPLY ? "KEY_SUPPLY_FROM_NAME" : "KEY_GIFT_FROM_NAME", nameFmt);
		}
		
		// Gems are what a package holds when it holds any; else its gold. The pictures are the
		// ones the offers use for the same rewards.
		Dictionary<string, string> amountFmt = new Dictionary<string, string>();
		if (gems > 0)
		{
			openedRefs.contentImage.mainTexture = Resources.Load("gift_openDiamonds") as Texture;
			amountFmt.Add("FMT_GEMS", gems.ToString());
			openedRefs.contentLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_NUMBER_GEMS", amountFmt);
		}
		else
		{
			openedRefs.contentImage.mainTexture = Resources.Load("gift_openCoins") as Texture;
			amountFmt.Add("FMT_GOLD", gold.ToString());
			openedRefs.contentLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_NUMBER_GOLD", amountFmt);
		}
		
		// A VIP gift has no sender to send one back to.
		NGUITools.SetActive(openedRefs.sendBackBtn, type != TYPE_VIP_GIFT);
		Singleton<cLocale>.Instance.SetLabelString(type == TYPE_SUPPLY ? "KEY_SEND_BACK_SUPPLY" : "KEY_SEND_BACK_GIFT", openedRefs.sendBackLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", openedRefs.okLbl);
	}
	
	/// <summary>
	/// Opens left today: the daily gift opens less those made, and the supply opens the player's
	/// alliance rank allows less those made, neither below 0.
	/// </summary>
	public void UpdateGiftSupplyOpened()
	{
		int giftsLeft = Mathf.Max(0, Singleton<cData>.Instance.GameData.MaxGiftOpenAllowed - Singleton<cData>.Instance.PlayerData.OpenGiftCount);
		int supplyLimit = Singleton<cData>.Instance.GameData.AllianceSettings.getOpenSupplyCount(Singleton<cData>.Instance.PlayerData.GuildRank, Singleton<cData>.Instance.PlayerData.GuildWarPoints);
		int suppliesLeft = Mathf.Max(0, supplyLimit - Singleton<cData>.Instance.PlayerData.OpenSupplyCount);
		
		Dictionary<string, string> fmt = new Dictionary<string, string>();
		fmt.Add("FMT_GIFTS", giftsLeft.ToString());
		fmt.Add("FMT_SUPPLIES", suppliesLeft.ToString());
		giftRef.remainingLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_GIFTS_SUPPLIES_REMAINING", fmt);
		UpdateUnopenedCounts();
	}
	
	/// <summary>
	/// Counts the cards shown: supplies apart, gifts and VIP gifts together.
	/// </summary>
	private void UpdateUnopenedCounts()
	{
		int supplies = 0;
		foreach (rGiftCard cardRefs in giftCards.Values)
		{
			if (GenericHelper.IntValue(cardRefs.gift.Type) == TYPE_SUPPLY)
			{
				supplies++;
			}
		}
		
		Dictionary<string, string> giftsFmt = new Dictionary<string, string>();
		giftsFmt.Add("FMT_GIFTS", (giftCards.Count - supplies).ToString());
		giftRef.giftsUnopenedLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_GIFTS_UNOPENED", giftsFmt);
		
		Dictionary<string, string> suppliesFmt = new Dictionary<string, string>();
		suppliesFmt.Add("FMT_SUPPLIES", supplies.ToString());
		giftRef.suppliesUnopenedLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_SUPPLY_UNOPENED", suppliesFmt);
	}
	
	/// <summary>
	/// The time left in its largest units, e.g. 2 days, 1 day, 3 hours 20 minutes, 3 hours,
	/// 20 minutes, 1 minute, then seconds. The placeholders' names are not in the game's files;
	/// they are taken from gLocale's FMT_ list, as GenericHelper.GetTimeString takes them.
	/// </summary>
	private string GetExpiryString(int seconds)
	{
		int minutes = seconds / 60;
		int hours = minutes / 60;
		int days = hours / 24;
		Dictionary<string, string> fmt = new Dictionary<string, string>();
		
		if (days > 0)
		{
			fmt.Add("FMT_DAYS", days.ToString());
			return Singleton<cLocale>.Instance.GetStringWithFormat(days > 1 ? "KEY_EXPIRES_IN_DAYS" : "KEY_EXPIRES_IN_DAY", fmt);
		}
		if (hours > 0)
		{
			fmt.Add("FMT_HOURS", hours.ToString());
			if (minutes % 60 == 0)
			{
				return Singleton<cLocale>.Instance.GetStringWithFormat("KEY_EXPIRES_IN_HOURS", fmt);
			}
			fmt.Add("FMT_MINUTES", (minutes % 60).ToString());
			return Singleton<cLocale>.Instance.GetStringWithFormat("KEY_EXPIRES_IN_HOURS_MINUTES", fmt);
		}
		if (minutes > 0)
		{
			fmt.Add("FMT_MINUTES", minutes.ToString());
			return Singleton<cLocale>.Instance.GetStringWithFormat(minutes > 1 ? "KEY_EXPIRES_IN_MINUTES" : "KEY_EXPIRES_IN_MINUTE", fmt);
		}
		fmt.Add("FMT_SECONDS", Mathf.Max(0, seconds).ToString());
		return Singleton<cLocale>.Instance.GetStringWithFormat("KEY_EXPIRES_IN_SECONDS", fmt);
	}
	
	public rGifts GiftRef
	{
		get { return giftRef; }
	}
	
	#endregion
}
