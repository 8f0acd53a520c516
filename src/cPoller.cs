/*
 * Runs the periodic server poll and applies its result. PollServer skips when a purchase is
 * running, a poll is already waiting or spy mode is on; otherwise it sets WaitingForPollResponse
 * and starts the request. PollComplete or PollFailed clears that flag, so until one of them runs,
 * further polls do nothing. PollComplete hands each non-empty section of the response to gifts or
 * inbox, updates user data and timers, then refreshes the HUD.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class cPoller : Singleton<cPoller>
{
    protected cPoller(){}

    public void PollServer()
    {
        if (Singleton<cData>.Instance.GameData.AppPurchaseInProgress || Singleton<cData>.Instance.GameData.WaitingForPollResponse ||
            Singleton<cData>.Instance.GameData.IsSpyMode)
        {
            return;
        }
        // The flag is set before the request starts, so a second call made while this one is in
        // flight returns early.
        Singleton<cData>.Instance.GameData.WaitingForPollResponse = true;
		Singleton<cPollerServer>.Instance.Poll();
	}

    public void PollComplete(Dictionary<string, object> returnDict)
    {
        // Cleared first, so the next poll can start even if processing below fails.
        Singleton<cData>.Instance.GameData.WaitingForPollResponse = false;

        // Each section is processed only when present and non-empty; a missing key or the wrong
        // type gives null after the as-cast and is skipped.
        Dictionary<string, object> arrAdvancedSupplies = GenericHelper.GetObject("i542", returnDict) as Dictionary<string, object>;
        if (arrAdvancedSupplies != null && arrAdvancedSupplies.Count > 0)
        {
            Singleton<cGifts>.Instance.ProcessReceivedSupplies(arrAdvancedSupplies);
        }
        
        Dictionary<string, object> giftSupplies = GenericHelper.GetObject("i3325",returnDict) as Dictionary<string, object>;
        if (giftSupplies != null && giftSupplies.Count > 0)
        {
            Singleton<cGifts>.Instance.ProcessReceivedGifts(giftSupplies);
        }

		Dictionary<string, object> VipGifts = GenericHelper.GetObject ("i3324", returnDict) as Dictionary<string, object>;
		if(VipGifts != null && VipGifts.Count > 0)
		{
			Singleton<cGifts>.Instance.ProcessReceivedVipGifts(VipGifts);
		}

        // Runs on every successful poll, whether or not any gifts arrived.
        Singleton<cGifts>.Instance.CheckGiftSupplyExpiry();

        Dictionary<string, object> playerMessages = GenericHelper.GetObject("i441", returnDict) as Dictionary<string, object>;
        if (playerMessages != null && playerMessages.Count > 0)
        {
            Singleton<cInbox>.Instance.AddNewMessages(playerMessages);
        }

        List<object> playerNews = GenericHelper.GetObject("i147", returnDict) as List<object>;
        if (playerNews != null && playerNews.Count > 0)
        {
            Singleton<cInbox>.Instance.AddNews(playerNews);
        }

        // Stores the general user data before the timers and the HUD refresh that follow.
        Singleton<cData>.Instance.UpdateUserData(returnDict, true);

        Singleton<cData>.Instance.GameData.NextEnergySec = GenericHelper.GetInt("i260", returnDict);
        Singleton<cData>.Instance.GameData.NextStaminaSec = GenericHelper.GetInt("i259", returnDict);
        Singleton<cData>.Instance.GameData.NextHealthSec = GenericHelper.GetInt("i258", returnDict);

        // Runs last, so the HUD reads the data and timers updated above.
        Singleton<cHUD>.Instance.PolarUpdates();
    }

    /// <summary>
    /// Only clears the flag; no data changes, and the next PollServer call may retry.
    /// </summary>
    public void PollFailed()
    {
        Singleton<cData>.Instance.GameData.WaitingForPollResponse = false;
    }
}
