/*
 * Sends the boost refill requests and applies their results. One call buys and uses a boost, and
 * two calls use an owned stamina or energy boost. Each request method shows the loading overlay,
 * closes the refill dialog and issues a GET request. The matching success callback hides the
 * overlay, updates the boost's owned count and merges the "i4" user data into cData.
 */
using System.Collections.Generic;
using DebugUtility;

public class cRefillDialogServer : Singleton<cRefillDialogServer>
{
	private const string BUY_AND_REFILL_URL = "boosts/buy_and_refil";

	private const string STAMINA_REFILL_URL = "stm/f";

	private const string ENERGY_REFILL_URL = "um103/f";

	public cRefillDialogServer()
	{
	}

	/// <summary>
	/// A boostType of 4 selects the stamina boost item. Any other value selects the energy boost.
	/// The URL is "boosts/buy_and_refil/&lt;UniqueId&gt;/&lt;itemID&gt;".
	/// </summary>
	public void BoostPurchaseAndRefill(int boostType, bool isRetryRequest = false)
	{
		Singleton<SNSLoader>.Instance.Show();
		Singleton<cRefillDialogView>.Instance.Close(false);
		int itemID;
		if (boostType == 4)
		{
			itemID = Singleton<cData>.Instance.GameData.BoostStaminaObject.ItemID;
		}
		else
		{
			itemID = Singleton<cData>.Instance.GameData.BoostEnergyObject.ItemID;
		}
		string url = "boosts/buy_and_refil/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + itemID;
		// isRetryRequest is passed through to cServer unchanged.
		Singleton<cServer>.Instance.SendGetRequest(url, new cServer.CallBackSuccessDelegate(this.BoostPurchaseAndRefillComplete), new cServer.CallBackErrorDelegate(this.BoostPurchaseAndRefillFailed), kServer.REQUEST_TYPE.None, isRetryRequest);
	}

	public void BoostPurchaseAndRefillComplete(Dictionary<string, object> responseDict)
	{
		Singleton<cAudio>.Instance.PlaySfxPotionDrink();
		// Runs for both stamina and energy purchases, before the response is read.
		Singleton<cHubMapPanel>.Instance.RunRefillEnergyAnimationAndCheckEventType(true);
		Singleton<SNSLoader>.Instance.Hide();
		Dictionary<string, object> dictionary = GenericHelper.GetDictionary("i4", responseDict);
		// "i185" decides which cached boost object receives the new InstanceId and OwnedCount,
		// using the same value 4 as the request side.
		int @int = GenericHelper.GetInt("i185", responseDict);
		mIsoObjectExt mIsoObjectExt;
		if (@int == 4)
		{
			mIsoObjectExt = Singleton<cData>.Instance.GameData.BoostStaminaObject;
		}
		else
		{
			mIsoObjectExt = Singleton<cData>.Instance.GameData.BoostEnergyObject;
		}
		mIsoObjectExt.InstanceId = GenericHelper.GetString("i58", responseDict);
		mIsoObjectExt.OwnedCount = GenericHelper.GetInt("i67", responseDict);
		// The object given to the inventory is the one held in GameData, not a separate copy made
		// here.
		Singleton<cInventory>.Instance.AddItemToInventory(mIsoObjectExt);
		Singleton<cData>.Instance.UpdateUserData(dictionary, true);
	}

	public void BoostPurchaseAndRefillFailed()
	{
	}

	public void StaminaRefill(bool isRetryRequest = false)
	{
		Singleton<SNSLoader>.Instance.Show();
		// Unlike the other two requests, this one closes the dialog with true.
		Singleton<cRefillDialogView>.Instance.Close(true);
		string text = "5010";
		// Builds "stm/f/<UniqueId>/<itemID>/<InstanceId>/5010". It relies on BoostStaminaObject
		// already holding an InstanceId, for example from an earlier purchase.
		string url = string.Concat(new string[]
		{
			"stm/f/",
			Singleton<cData>.Instance.GameData.UniqueId,
			"/",
			Singleton<cData>.Instance.GameData.BoostStaminaObject.ItemID.ToString(),
			"/",
			Singleton<cData>.Instance.GameData.BoostStaminaObject.InstanceId,
			"/",
			text
		});
		Singleton<cServer>.Instance.SendGetRequest(url, new cServer.CallBackSuccessDelegate(this.StaminaRefillComplete), new cServer.CallBackErrorDelegate(this.StaminaRefillFailed), kServer.REQUEST_TYPE.None, isRetryRequest);
	}

	public void StaminaRefillComplete(Dictionary<string, object> responseDict)
	{
		Singleton<cAudio>.Instance.PlaySfxPotionDrink();
		Singleton<SNSLoader>.Instance.Hide();
		Dictionary<string, object> dictionary = GenericHelper.GetDictionary("i4", responseDict);
		Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount = GenericHelper.GetInt("i67", responseDict);
		Singleton<cData>.Instance.UpdateUserData(dictionary, true);
	}

	public void StaminaRefillFailed()
	{
	}

	public void EnergyRefill()
	{
		Singleton<SNSLoader>.Instance.Show();
		Singleton<cRefillDialogView>.Instance.Close(false);
		string text = "5010";
		// Same shape as the stamina URL under "um103/f", with "/1" appended. The retry flag is
		// always false here.
		string url = string.Concat(new string[]
		{
			"um103/f/",
			Singleton<cData>.Instance.GameData.UniqueId,
			"/",
			Singleton<cData>.Instance.GameData.BoostEnergyObject.ItemID.ToString(),
			"/",
			Singleton<cData>.Instance.GameData.BoostEnergyObject.InstanceId,
			"/",
			text,
			"/",
			1.ToString()
		});
		Singleton<cServer>.Instance.SendGetRequest(url, new cServer.CallBackSuccessDelegate(this.EnergyRefillComplete), new cServer.CallBackErrorDelegate(this.EnergyRefillFailed), kServer.REQUEST_TYPE.None, false);
	}

	public void EnergyRefillComplete(Dictionary<string, object> responseDict)
	{
		Singleton<cAudio>.Instance.PlaySfxPotionDrink();
		Singleton<cHubMapPanel>.Instance.RunRefillEnergyAnimationAndCheckEventType(true);
		Singleton<SNSLoader>.Instance.Hide();
		Dictionary<string, object> dictionary = GenericHelper.GetDictionary("i4", responseDict);
		// Only OwnedCount changes here. InstanceId keeps its earlier value.
		Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount = GenericHelper.GetInt("i67", responseDict);
		Singleton<cData>.Instance.UpdateUserData(dictionary, true);
	}

	public void EnergyRefillFailed()
	{
	}
}
