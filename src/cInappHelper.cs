/*
 * Coordinates in-app purchasing. LoadInAppData turns the server's catalog reply into mStoreItem
 * objects in game data, records missing store images in cUpdates.updateImagesDict and builds
 * Unibill product definitions. InitializeInapp then starts billing and retries any saved purchase.
 * The class also routes purchase requests and formats localized prices. It keeps the
 * pending-purchase record in cPlayerPrefs so a purchase can be resent to the server later.
 */
using System;
using System.Collections.Generic;
using Unibill;
using fastJSON;
using System.Security.Cryptography;
using UnityEngine;
using DebugUtility;

public class cInappHelper : Singleton<cInappHelper>
{
	public cInappHelper()
	{
		
	}

	public void LoadInAppData(Dictionary<string, object> ecResponseDict)
	{
		// The display dictionary has one entry per store item; the product list is keyed by
		// product group.
		Dictionary<string, object> iapShoppingDisplayDict = GenericHelper.GetDictionary("i3418", ecResponseDict);
		Dictionary<string, object> iapProductListDict = GenericHelper.GetDictionary("i3417", ecResponseDict);

		List<ProductDefinition> productDefinitions = new List<ProductDefinition>();

		foreach(KeyValuePair<string, object> item in iapShoppingDisplayDict)
		{
			Dictionary<string, object> imageDict = GenericHelper.GetDictionary("i3406", item.Value as Dictionary<string, object>);

			if(!Singleton<cCatalog>.Instance.IsInappImageAvailable(GenericHelper.GetValue<string, object>(imageDict, "prefab_name").ToString()))
			{			
				// Each bundle is recorded once, mapped to its prefab name, when the catalog
				// reports the image as unavailable.
				if (!Singleton<cUpdates>.Instance.updateImagesDict.ContainsKey(GenericHelper.GetValue<string, object>(imageDict, "bundle_name").ToString()))
				{
				    Singleton<cUpdates>.Instance.updateImagesDict.Add(GenericHelper.GetValue<string, object>(imageDict, "bundle_name").ToString(), GenericHelper.GetValue<string, object>(imageDict, "prefab_name").ToString());
				}
			}
						
			mStoreItem storeItem = new mStoreItem(item.Value as Dictionary<string, object>);
			storeItem.ImageDic = imageDict;

            Dictionary<string, object> varIAPProdGrpDic = GenericHelper.GetDictionary(storeItem.ProductGroup, iapProductListDict);
			
			// The first product in the group whose flag field equals 1 supplies the ID, price,
			// diamonds and discount; if none matches, those fields keep their default values.
			foreach(KeyValuePair<string, object> metadataItem in varIAPProdGrpDic)
			{
				Dictionary<string, object> metaData = metadataItem.Value as Dictionary<string, object>;
				if(GenericHelper.IntValue(GenericHelper.GetValue<string, object>(metaData, "i3416")) == 1)
				{
					storeItem.ProductID = GenericHelper.GetValue<string, object>(metaData, "i3412").ToString();
					storeItem.InAppPrice = GenericHelper.FloatValue(GenericHelper.GetValue<string, object>(metaData, "i3413"));
					storeItem.Diamonds = GenericHelper.IntValue(GenericHelper.GetValue<string, object>(metaData, "i17"));
					storeItem.DiscountedPercentage = GenericHelper.FloatValue(GenericHelper.GetValue<string, object>(metaData, "i3415"));
					
					storeItem.ItemType = 13;
					break;
				}
			}
			

			// Items are appended to StoreItems without clearing it first.
			Singleton<cData>.Instance.GameData.StoreItems.Add(storeItem);
			
			if(IsGlobalBillingSystem())
			{
				// Every item is registered as a consumable under the product ID found above.
				ProductDefinition prod = new ProductDefinition(storeItem.ProductID, PurchaseType.Consumable);
				productDefinitions.Add(prod);
			}			
		}

		InitializeInapp(productDefinitions);
	}

	private void InitializeInapp(List<ProductDefinition> prods)
	{	
		if(IsGlobalBillingSystem())
		{
			Singleton<cGlobalInAppManager>.Instance.Initialize(prods);
			CheckForPendingPurchases();
		}
		else
		{
			Singleton<cChineseExampleInAppManager>.Instance.InitializeSDK();
		}
	}

	/// <summary>
	/// Global path: Unibill's localized price string, or "-" when the product is unknown or has no
	/// price text. Otherwise the game data currency symbol is prefixed to the offer price.
	/// </summary>
	public string GetLocalisedItemPrice(mOffer offer)
	{
		string localisedPrice = "-";

		if(IsGlobalBillingSystem())
		{
			PurchasableItem purchasableItem  = Unibiller.GetPurchasableItemById(offer.ProductId); 
			
			if(purchasableItem == null)
			{
				return "-";
			}
			
			localisedPrice = purchasableItem.localizedPriceString;
			
			if(localisedPrice == null || localisedPrice.Equals(string.Empty))
			{
				return "-";
			}
		}
		else
		{
            localisedPrice = Singleton<cData>.Instance.GameData.CurrencySymbol + offer.Price;
        }
		return localisedPrice;
	}

	/// <summary>
	/// Same rule for a store item, using InAppPrice; for example, symbol "$" and 4.99 give "$4.99".
	/// </summary>
	public string GetLocalisedItemPrice(mStoreItem storeItem)
	{
		string localisedPrice = "-";

		if(IsGlobalBillingSystem())
		{
			PurchasableItem purchasableItem  = Unibiller.GetPurchasableItemById(storeItem.ProductID); 

			if(purchasableItem == null)
			{
				return "-";
			}
			
			localisedPrice = purchasableItem.localizedPriceString;
			
			if(localisedPrice == null || localisedPrice.Equals(string.Empty))
			{
				return "-";
			}
		}
		else
		{
			localisedPrice = Singleton<cData>.Instance.GameData.CurrencySymbol+storeItem.InAppPrice.ToString();
		}
		return localisedPrice;
	}

	public void Purchase(string productID)
	{
		if(IsGlobalBillingSystem())
		{
			Singleton<cGlobalInAppManager>.Instance.Purchase(productID);
		}
		else
		{
			Singleton<cChineseInappInterface>.Instance.PurchaseStart(productID);
		}	
    }

	public void ChineseStorePurchaseComplete()
	{
	}

	/// <summary>
	/// Returns true, so each caller takes its Unibill branch.
	/// </summary>
	private bool IsGlobalBillingSystem()
	{
		return true;
	}

	public void CheckForPendingPurchases()
	{
		// Retries only while a pending record exists and cPlayerPrefs allows another attempt,
		// counting each attempt; no loader is shown for the retry. Otherwise the record and retry
		// count are cleared.
		if(Singleton<cPlayerPrefs>.Instance.PendingPurchase != null && Singleton<cPlayerPrefs>.Instance.CanRetryPendingPurchase())
		{
			Singleton<cPlayerPrefs>.Instance.IcrementPurchaseRetryCountByOne();
			Singleton<cInAppServer>.Instance.PurchaseItem(Singleton<cPlayerPrefs>.Instance.PendingPurchase.productID, Singleton<cPlayerPrefs>.Instance.PendingPurchase.receipt, Singleton<cPlayerPrefs>.Instance.PendingPurchase.transactionID, false);
		}
		else
		{
			RemovePendingPurchase();
		}
	}

	/// <summary>
	/// Keeps a single pending purchase, replacing any earlier one, and saves prefs immediately.
	/// </summary>
	public void AddPendingPurchase(string producID, string receipt, string transactionID)
	{
		mPlayerPrefPendingItem pendingItem = new mPlayerPrefPendingItem();
		pendingItem.productID = producID;
		pendingItem.receipt = receipt;
		pendingItem.transactionID = transactionID;

		Singleton<cPlayerPrefs>.Instance.PendingPurchase = pendingItem;

		Singleton<cPlayerPrefs>.Instance.SavePrefs();
	}

	/// <summary>
	/// Clears the record by storing an empty record rather than null, and resets the retry count.
	/// </summary>
	public void RemovePendingPurchase()
	{
		Singleton<cPlayerPrefs>.Instance.ResetPurchaseRetryCount();
		Singleton<cPlayerPrefs>.Instance.PendingPurchase = new mPlayerPrefPendingItem();
		Singleton<cPlayerPrefs>.Instance.SavePrefs();
	}

	/// <summary>
	/// Clears both values that cInAppServer.PurchaseItem reads, so the next purchase sends no stale
	/// group.
	/// </summary>
	public void ResetPurchasingProdInfo()
	{
		Singleton<cPlayerPrefs>.Instance.PurchasingProductInfo = string.Empty;
		Singleton<cPlayerPrefs>.Instance.PurchasingOfferID = 0;
		Singleton<cPlayerPrefs>.Instance.SavePrefs();
	}

	public void ParseDataForAnalytics(string productID, string json)
	{
		// The price comes from the first store item with this product ID and stays 0 if none
		// matches.
		float storeItemPrise = 0.0f;
		for(int i = 0; i < Singleton<cData>.Instance.GameData.StoreItems.Count; i++)
		{
			if(productID.Equals(Singleton<cData>.Instance.GameData.StoreItems[i].ProductID))
			{
				storeItemPrise = Singleton<cData>.Instance.GameData.StoreItems[i].InAppPrice;
				break;
			}
		}

		// The receipt must be a JSON object holding string "signature" and "json" entries; a
		// missing key makes the dictionary indexer throw.
		var dict = fastJSON.JSON.Parse(json) as Dictionary<string, object>;
		String signature = (string) dict["signature"];
		string jsonData = (string) dict["json"];
		Singleton<cAnalytics>.Instance.LogPurchaseEvent(productID, Singleton<cData>.Instance.GameData.CurrencySymbol, storeItemPrise, jsonData, signature);
	}
}
