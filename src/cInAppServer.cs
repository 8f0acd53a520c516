/*
 * Sends a store purchase to the game server's dap/f endpoint and applies the reply. PurchaseItem
 * refuses to start while a connection error is flagged or another request is in flight, builds the
 * POST parameters and registers PurchaseComplete and PurchaseFailed as callbacks. Both callbacks
 * clear dapInProgress, the saved product info and the pending purchase. PurchaseComplete also
 * updates VIP tier, spending, offer inventory and user data from the reply and shows the matching
 * dialogs.
 */
using System;
using System.Collections.Generic;
using DebugUtility;

public class cInAppServer : Singleton<cInAppServer>
{
	private const string PURCHASE_URL_STRING = "dap/f";
	/// <summary>
	/// Set by PurchaseItem and cleared only by the two response callbacks.
	/// </summary>
	public bool dapInProgress = false;

	/// <summary>
	/// Stored before any debug substitution, so PurchaseComplete logs analytics for the product the
	/// caller passed.
	/// </summary>
	private string productIDForAnalytics;
	private string receiptForAnalytics;

	protected cInAppServer() {}

	public void PurchaseItem(string productId, string receipt, string transactionID, bool showWaitView = true)
	{
		
		if(Singleton<cErrorHandler>.Instance.connectionError||dapInProgress)
			return;
		
		dapInProgress = true;

		productIDForAnalytics = productId;
		receiptForAnalytics = receipt;

		if(showWaitView)
		{
			Singleton<SNSLoader>.Instance.Show();
		}
		
		string inAppProductGroup = string.Empty;
		string productInfo = Singleton<cPlayerPrefs>.Instance.PurchasingProductInfo;
		// Group sent to the server: the saved product info if present, replaced by the offer ID
		// when one is set. For example, product info "Gems" and offer 12 send "12"; with neither
		// set, an empty string is sent.
		if(productInfo != null && !productInfo.Equals(string.Empty))
		{
			inAppProductGroup = productInfo;
		}

		int offerID = Singleton<cPlayerPrefs>.Instance.PurchasingOfferID;
		if(offerID > 0)
		{
			inAppProductGroup = offerID.ToString();
		}

		// Debug mode replaces the group, product, transaction and receipt with fixed test values.
		if(Singleton<cDevFunctionalityPanel>.Instance.debugMode)
		{
			inAppProductGroup = "Chest";
			productId = "com.RaldeTro.JianYuShu.chest";
			transactionID = "5010";
			receipt = "5010";
		}

		string urlString = PURCHASE_URL_STRING;

		Dictionary<string, string> parameters = new Dictionary<string, string>();
		// The sandbox constant is sent as its integer text, "1".
		parameters.Add("isSandbox", kInapp.INAPP_PURCHASE_SANDBOX_MODE.ToString());
		parameters.Add("productId", productId);
		parameters.Add("receipt", receipt);
		parameters.Add("tranId", transactionID);
		parameters.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
		parameters.Add("storeId", kInapp.IN_APP_MARKET_TYPE);
		
		parameters.Add("inAppProductGroup", inAppProductGroup);
		
		Singleton<cServer>.Instance.SendPostRequest(urlString, parameters, PurchaseComplete, PurchaseFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void PurchaseComplete(Dictionary<string, object> responseDict)
	{
		dapInProgress = false;
		Singleton<SNSLoader>.Instance.Hide();

		Singleton<cGoalsUpdate>.Instance.Update_GOAL_UI_GENERIC(UIGenericSubType.MagicGems);
		
		DebugUtility.Debug.Log("purchase complete...");

		Singleton<cInappHelper>.Instance.ParseDataForAnalytics(productIDForAnalytics, receiptForAnalytics);
		string purchasePid = GenericHelper.GetString("i3272", responseDict);

		// This status value in the reply is shown as an expired offer: in the offers view if it is
		// open, otherwise through the HUD.
		if(purchasePid!=null && purchasePid.Equals("5002"))
		{
			if(Singleton<cOffersView>.Instance.isOpen)
			{
				Singleton<cOffersView>.Instance.ShowOfferExpiredDialog();
			}
			else
			{
				Singleton<cHUD>.Instance.OfferExpired();
			}
		}

		int vipTier = GenericHelper.GetInt("i3293", responseDict);

		// The tier-up dialog and VIP gifts are handled only when the returned tier differs from
		// the stored one.
		if(Singleton<cData>.Instance.PlayerData.VipTier != vipTier)
		{
			Singleton<cData>.Instance.PlayerData.VipTier = vipTier;
			Singleton<cVipTierUpDialog>.Instance.showTierUpDialog = true;

			Dictionary<string, object> vipGiftsDic = GenericHelper.GetDictionary("i542", responseDict);
			Singleton<cGifts>.Instance.ProcessReceivedVipGifts(vipGiftsDic);
		}
			
		Singleton<cData>.Instance.PlayerData.TotalSpending = GenericHelper.GetInt("i3291", responseDict);

		Dictionary<string, object> offerInventoryDic = GenericHelper.GetDictionary("i66", responseDict);
		Singleton<cOffers>.Instance.UpdateInventoryAfterOfferPurchaseCompelte(offerInventoryDic);

		Dictionary<string, object> userDataDict = GenericHelper.GetDictionary("i4", responseDict);
		Singleton<cData>.Instance.UpdateUserData(userDataDict, false);

		// The offer ID is still in prefs here because ResetPurchasingProdInfo runs only at the end
		// of this method.
		int offerID = Singleton<cPlayerPrefs>.Instance.PurchasingOfferID;
		if(offerID > 0)
		{
			if(Singleton<cOffersView>.Instance.isOpen)
			{
				Singleton<cOffersView>.Instance.PurchaseSuccessDialog();
			}
			else 
			{
				Singleton<cHUD>.Instance.OfferExpired();		
			}
		}

		if(Singleton<cPremiumMarketView>.Instance.isOpen)
		{
			Singleton<cPremiumMarketView>.Instance.PurchaseSuccessDialog();
		}

		Singleton<cInappHelper>.Instance.ResetPurchasingProdInfo();
		Singleton<cInappHelper>.Instance.RemovePendingPurchase();
	}

	public void PurchaseFailed()
	{
		DebugUtility.Debug.Log("purchase Failed...");
		// On failure the request flag, the saved product info and the pending purchase are
		// cleared.
		dapInProgress = false;
		Singleton<cInappHelper>.Instance.ResetPurchasingProdInfo();
		Singleton<cInappHelper>.Instance.RemovePendingPurchase();
	}
}
