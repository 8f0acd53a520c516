using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fills the VIP dialog's main tab: the current and next tier badges, the spending progress
/// towards the next tier, and what the next tier adds. At the top tier the progress is full and
/// the next-tier part gives way to the max tier notice.
/// </summary>
public class cVipMainView : Singleton<cVipMainView>
{
	#region SINGLETON
	
	protected cVipMainView() { }
	
	#endregion
	//--------------------------------------
	#region PRIVATE_MEMBER_VARIABLES
	
	private const string badgeSpriteName = "badge_";
	
	/// <summary>
	/// The next tier's benefits, in the order cVipDetailView lists them: the settings key, the
	/// sprite, the text key, and the text around the number ("-5s", "+2", "+10%").
	/// </summary>
	private static readonly string[] rewardKeys = { "i3251", "i3250", "i3253", "i3254", "i3255", "i3252" };
	private static readonly string[] rewardSprites = { "Stamina-regen", "Energy-Regen", "gift-limit", "Supply-limit", "Daily-bonus", "OPS-reduction" };
	private static readonly string[] rewardTexts = { "KEY_VIP_DETAIL_STAMINA", "KEY_VIP_DETAIL_ENERGY", "KEY_VIP_DETAIL_GIFT", "KEY_VIP_DETAIL_SUPPLIES", "KEY_VIP_DETAIL_DAILY_BONUS", "KEY_VIP_DETAIL_OPS" };
	private static readonly string[] rewardPrefixes = { "-", "-", "+", "+", "+", "+" };
	private static readonly string[] rewardSuffixes = { "s", "s", "", "", "%", "" };
	
	#endregion
	//--------------------------------------
	#region METHODS
	
	public void Open()
	{
		rVipMarket refs = Singleton<cVip>.Instance.vipMarketRefs;
		NGUITools.SetActive(refs.mainView, true);
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_TIER_PROGRESS", refs.tierProgressLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CURRENT_TIER", refs.currentTierLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NEXT_TIER", refs.nextTierLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_VIP_NEXT_REWARD_TITLE", refs.nextTierRewardTitle);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MAX_VIP_TIER", refs.maxVipTierText);
		
		int tier = Singleton<cData>.Instance.PlayerData.VipTier;
		Dictionary<string,object> currentTierDict = Singleton<cVip>.Instance.vipCurrentTierDict;
		Dictionary<string,object> nextTierDict = Singleton<cVip>.Instance.vipNextSettingsDict;
		
		// Below tier 1 there is no settings entry, so no badge is shown for the current tier.
		refs.currentTierBadgeNumber.text = "V" + tier;
		NGUITools.SetActive(refs.currentTierBadgeImg.gameObject, currentTierDict != null);
		if (currentTierDict != null)
		{
			SetBadge(refs.currentTierBadgeImg, currentTierDict);
		}
		
		// Past the top tier there is no next entry: the bar stays full and the max tier notice
		// takes the place of the next tier's badge and rewards.
		bool isMaxTier = tier >= Singleton<cData>.Instance.GameData.MaxVipTiers || nextTierDict == null;
		NGUITools.SetActive(refs.maxVipTier, isMaxTier);
		NGUITools.SetActive(refs.nextRewardItems, !isMaxTier);
		NGUITools.SetActive(refs.nextTierBadgeImg.gameObject, !isMaxTier);
		NGUITools.SetActive(refs.nextTierLbl.gameObject, !isMaxTier);
		NGUITools.SetActive(refs.nextTierRewardTitle.gameObject, !isMaxTier);
		
		if (isMaxTier)
		{
			refs.fillBar.fillAmount = 1f;
			refs.progressBarLabel.text = Singleton<cData>.Instance.GameData.CurrencySymbol + Singleton<cData>.Instance.PlayerData.TotalSpending;
			return;
		}
		
		refs.nextTierBadgeNumber.text = "V" + (tier + 1);
		SetBadge(refs.nextTierBadgeImg, nextTierDict);
		
		// "i3249" is the spending a tier needs, the amount the detail rows show. For example 30
		// spent of a 50 threshold fills the bar to 0.6 and reads "$30/$50".
		float tierAmount = GenericHelper.GetFloat("i3249", nextTierDict);
		int spending = Singleton<cData>.Instance.PlayerData.TotalSpending;
		refs.fillBar.fillAmount = Mathf.Clamp01(spending / tierAmount);
		refs.progressBarLabel.text = Singleton<cData>.Instance.GameData.CurrencySymbol + spending + "/" + Singleton<cData>.Instance.GameData.CurrencySymbol + GenericHelper.GetString("i3249", nextTierDict);
		
		SetNextRewards(refs, currentTierDict, nextTierDict);
	}
	
	public void Close()
	{
		NGUITools.SetActive(Singleton<cVip>.Instance.vipMarketRefs.mainView, false);
	}
	
	private void SetBadge(UISprite badge, Dictionary<string,object> tierDict)
	{
		badge.spriteName = badgeSpriteName + GenericHelper.GetString("i3259", tierDict);
		badge.MakePixelPerfect();
	}
	
	/// <summary>
	/// Shows what the next tier adds over the current one, one benefit a cell, in the four cells
	/// in order; cells left over are hidden. Below tier 1 the whole next-tier value counts. The
	/// cells' own names (item, gift box, one-time gifts) point to rewards whose settings keys are
	/// not in the game's files, so the cells carry the benefits the settings do hold. The
	/// horizontal notch separates the two rows and the second vertical notch the second row's
	/// cells, so each shows only when its row has something on both sides.
	/// </summary>
	private void SetNextRewards(rVipMarket refs, Dictionary<string,object> currentTierDict, Dictionary<string,object> nextTierDict)
	{
		rVipItem[] cells = { refs.NextRewardItemRef, refs.NextRewardGiftBoxRef, refs.NextRewardOneTimeGift1Ref, refs.NextRewardOneTimeGift2Ref };
		int shown = 0;
		
		for (int i = 0; i < rewardKeys.Length && shown < cells.Length; i++)
		{
			int increase = GenericHelper.GetInt(rewardKeys[i], nextTierDict);
			if (currentTierDict != null)
			{
				increase -= GenericHelper.GetInt(rewardKeys[i], currentTierDict);
			}
			if (increase <= 0)
			{
				continue;
			}
			
			rVipItem cell = cells[shown];
			NGUITools.SetActive(cell.gameObject, true);
			NGUITools.SetActive(cell.itemImage.gameObject, false);
			NGUITools.SetActive(cell.rewardImage.gameObject, true);
			cell.rewardImage.spriteName = rewardSprites[i];
			cell.rewardImage.MakePixelPerfect();
			cell.rewardCount.text = rewardPrefixes[i] + increase + rewardSuffixes[i];
			cell.itemName.text = Singleton<cLocale>.Instance.GetString(rewardTexts[i]);
			shown++;
		}
		
		for (int i = shown; i < cells.Length; i++)
		{
			NGUITools.SetActive(cells[i].gameObject, false);
		}
		
		NGUITools.SetActive(refs.notchHorizontal, shown > 2);
		NGUITools.SetActive(refs.secondVerticalNotch, shown > 3);
	}
	
	#endregion
}
