/*
 * Handles in-app offers. It stores the server's enabled offer in GameData.OffersData, formats the
 * time left on it, starts its purchase, and after a purchase applies the returned catalog and hero
 * instances to the player's data. AddOfferInGameData keeps the first server offer dict.
 * UpdateOfferFromCatalog then turns that dict into AvailableOffer using the live catalog, or
 * clears it when the catalog has no entry. GetRemainingTime reads AvailableOffer and, once time
 * runs out, calls OfferExpired to tell the offer view and HUD.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class cOffers : Singleton<cOffers>
{
	public void UpdateInventoryAfterOfferPurchaseCompelte (Dictionary<string, object> dict)
	{
		// A null or empty response changes nothing.
		if (dict == null || dict.Count < 1)
		{
			return;
		}

		// Entries are keyed by instance id, and each value holds item id, modified timestamp and
		// count. The item id selects the live catalog entry used to build the object.
		Dictionary<string, object> catalogObjectsInstanceDic = GenericHelper.GetDictionary (kServerResponseKeys.CATALOG_INSTANCES_LIST, dict);

		if (catalogObjectsInstanceDic != null && catalogObjectsInstanceDic.Count > 0)
		{
			//Update Catalog Object Instance
			foreach (KeyValuePair<string, object> instanceObject in catalogObjectsInstanceDic)
			{
				Dictionary<string, object> serverDict = (Dictionary<string, object>)instanceObject.Value;
				int catalogItemId = GenericHelper.IntValue (GenericHelper.GetValue (serverDict, kServerResponseKeys.CATALOG_ITEM_ID_TAG));

				Dictionary<string, object> catalogRef = (Dictionary<string, object>)GenericHelper.GetValue (Singleton<cData>.Instance.GameData.LiveCatalogDictionary, catalogItemId.ToString ());
				mIsoObjectExt isoObjectExt = new mIsoObjectExt (catalogRef, catalogItemId);
				isoObjectExt.InstanceId = instanceObject.Key.ToString ();
				isoObjectExt.TimeStamp = GenericHelper.IntValue (GenericHelper.GetValue (serverDict, kServerResponseKeys.ISModifiedTimestamp));
				isoObjectExt.OwnedCount = GenericHelper.IntValue (GenericHelper.GetValue (serverDict, kServerResponseKeys.CATALOG_INSTANCE_COUNT_TAG));

				// Stackable fertilizer is added as a new object. Other stackable types outside
				// fertilizer and booster are not added.
				if (GenericHelper.IsStackableobject (isoObjectExt))
				{
					if (isoObjectExt.ItemType == kShopConfig.FORTILIZER_OBJECT_TYPE || isoObjectExt.ItemType == kShopConfig.FORTILIZER_OBJECT_TYPE_1)
					{
						Singleton<cInventory>.Instance.AddItemToInventory (isoObjectExt);
					} else if (isoObjectExt.ItemType == kShopConfig.BOOSTER_OBJECT)
					{
						// Boosters copy count, instance id and timestamp into the shared GameData
						// object for that boost type, and it is that shared object that goes into
						// the inventory.
						if (isoObjectExt.BoostCode == (int)ePowerBoostType.ReGrowth)
						{
							Singleton<cData>.Instance.GameData.ReGrowthBoostObject.OwnedCount = isoObjectExt.OwnedCount;
							Singleton<cData>.Instance.GameData.ReGrowthBoostObject.InstanceId = isoObjectExt.InstanceId;
							Singleton<cData>.Instance.GameData.ReGrowthBoostObject.TimeStamp = isoObjectExt.TimeStamp;
							Singleton<cInventory>.Instance.AddItemToInventory (Singleton<cData>.Instance.GameData.ReGrowthBoostObject);
						} else if (isoObjectExt.BoostCode == (int)ePowerBoostType.ENERGY)
						{
							Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount = isoObjectExt.OwnedCount;
							Singleton<cData>.Instance.GameData.BoostEnergyObject.InstanceId = isoObjectExt.InstanceId;
							Singleton<cData>.Instance.GameData.BoostEnergyObject.TimeStamp = isoObjectExt.TimeStamp;
							Singleton<cInventory>.Instance.AddItemToInventory (Singleton<cData>.Instance.GameData.BoostEnergyObject);
						}
						if (isoObjectExt.BoostCode == (int)ePowerBoostType.STAMINA)
						{
							Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount = isoObjectExt.OwnedCount;
							Singleton<cData>.Instance.GameData.BoostStaminaObject.InstanceId = isoObjectExt.InstanceId;
							Singleton<cData>.Instance.GameData.BoostStaminaObject.TimeStamp = isoObjectExt.TimeStamp;
							Singleton<cInventory>.Instance.AddItemToInventory (Singleton<cData>.Instance.GameData.BoostStaminaObject);
						}
					} else
					{
						//All other catalog items
					}
				} else
				{
					// Non-stackable items are marked stored and added to both inventories. VIP
					// shippable items add their OwnedCount to ItemCounterDic, and all others add
					// 1.
					isoObjectExt.IsStored = true;
					Singleton<cInventory>.Instance.AddItemToInventoryObjectsDict (isoObjectExt);
					Singleton<cIso>.Instance.addToCurrentPlayerInventory (isoObjectExt);

					if (isoObjectExt.ItemType == kShopConfig.SHIPABLE_ITEM_VIP_TYPE)
                    {
                        Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment(isoObjectExt.ItemID, isoObjectExt.OwnedCount);
                    } else
					{
						Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment (isoObjectExt.ItemID, 1);
					}
				}
			}
		}

		// Hero instances are keyed by instance id. Each is built from its server dict and the base
		// hero found by item id, then added to HeroDictionary under that key.
		Dictionary<string, object> heroObjectsInstanceDic = GenericHelper.GetDictionary (kServerResponseKeys.UserHeroesParameters.HERO_INSTANCES_LIST_TAG, dict);

		if (heroObjectsInstanceDic != null && heroObjectsInstanceDic.Count > 0)
		{
			foreach (KeyValuePair<string, object> instanceObject in heroObjectsInstanceDic)
			{
				Dictionary<string, object> serverDict = (Dictionary<string, object>)instanceObject.Value;
				string heroItemId = GenericHelper.GetString (kServerResponseKeys.CATALOG_ITEM_ID_TAG, serverDict);
				mHeroBase heroBaseData = GenericHelper.GetValue<string, mHeroBase> (Singleton<cData>.Instance.GameData.HeroBaseItems, heroItemId);

				mHero heroObject = new mHero (serverDict, heroBaseData, instanceObject.Key);
				Singleton<cData>.Instance.PlayerData.HeroDictionary.Add (instanceObject.Key, heroObject);
			}
		}
	}

	public string GetRemainingTime ()
	{
		string strExpired = Singleton<cLocale>.Instance.GetString ("KEY_OFFER_EXPIRED");

		// With no offer, or once the server dict has been cleared, the text is the expired string.
		if (Singleton<cData>.Instance.GameData.OffersData.AvailableOffer == null || Singleton<cData>.Instance.GameData.OffersData.EnableOfferServerDict == null)
		{
			return strExpired;
		}

		// Seconds elapsed since the offer started on the game timer, then the seconds left of its
		// total time.
		int startTime = Singleton<cData>.Instance.GameData.GameTimer - Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.StartTime;
		int timeLeft = Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.TotalTime - startTime;

		// Example: timeLeft 93784 gives 26 whole hours, so 1 day and 2 hours, and the remaining
		// 184 s give 3 min 4 s.
		int hrMinSeconds = timeLeft / 3600;

		int days = hrMinSeconds / 24;
		int hours = (hrMinSeconds) % 24;

		int minSeconds = timeLeft % 3600;

		int mins = minSeconds / 60;

		int seconds = minSeconds % 60;

		string str = string.Empty;

		string strDays = Singleton<cLocale>.Instance.GetString ("KEY_DAYS");
		string strDay = Singleton<cLocale>.Instance.GetString ("KEY_DAY");
		string strHours = Singleton<cLocale>.Instance.GetString ("KEY_HOURS");
		string strHour = Singleton<cLocale>.Instance.GetString ("KEY_HOUR");
		string strMins = Singleton<cLocale>.Instance.GetString ("KEY_MINS");
		string strMin = Singleton<cLocale>.Instance.GetString ("KEY_MIN");
		string strSeconds = Singleton<cLocale>.Instance.GetString ("KEY_SECONDS");
		string strSecond = Singleton<cLocale>.Instance.GetString ("KEY_SECOND");

		// Shows the two largest units. The singular key is used for 0 and 1, so 2 days 0 hours
		// takes strHour. 93784 s prints 1, strDay, a space, then 2 and strHours.
		if (days > 1)
		{
			str = days + strDays + " ";

			if (hours > 1)
			{
				str = str + hours + strHours;
			} else
			{
				str = str + hours + strHour;
			}
		} else if (days == 1)
		{
			str = days + strDay + " ";

			if (hours > 1)
			{
				str = str + hours + strHours;
			} else
			{
				str = str + hours + strHour;
			}
		} else if (hours > 1)
		{
			str = hours + strHours + " ";

			if (mins > 1)
			{
				str = str + mins + strMins;
			} else
			{
				str = str + mins + strMin;
			}
		} else if (hours == 1)
		{
			str = hours + strHour + " ";

			if (mins > 1)
			{
				str = str + mins + strMins;
			} else
			{
				str = str + mins + strMin;
			}
		} else if (mins > 1)
		{
			str = mins + strMins + " ";

			if (seconds > 1)
			{
				str = str + seconds + strSeconds;
			} else
			{
				str = str + seconds + strSecond;
			}
		} else if (mins == 1 || (mins == 0 && seconds > 0))
		{
			str = mins + strMin + " ";

			if (seconds > 1)
			{
				str = str + seconds + strSeconds;
			} else
			{
				str = str + seconds + strSecond;
			}
		} else
		{
			// Reached at zero or negative time: -5 gives 0 min and -5 s. Every such call also runs
			// OfferExpired.
			str = strExpired;
			OfferExpired ();
		}

		return str;
	}

	public void OfferExpired ()
	{
		// The offer view is told only while it is open, and the HUD is told every time.
		if (Singleton<cOffersView>.Instance.isOpen)
		{
			Singleton<cOffersView>.Instance.OfferExpired ();
		}
		Singleton<cHUD>.Instance.OfferExpired ();
	}

	public void UpdateOfferFromCatalog ()
	{
		if (Singleton<cData>.Instance.GameData.OffersData.EnableOfferServerDict != null)
		{
			// Reads the catalog id, start time and price from the server dict. A missing price is
			// shown as "-".
			int catalogItemId = GenericHelper.IntValue (GenericHelper.GetValue (Singleton<cData>.Instance.GameData.OffersData.EnableOfferServerDict, "i57"));
			int startTime = GenericHelper.IntValue (GenericHelper.GetValue (Singleton<cData>.Instance.GameData.OffersData.EnableOfferServerDict, "i59"));
			string price = GenericHelper.GetString ("i3413", Singleton<cData>.Instance.GameData.OffersData.EnableOfferServerDict);

			if (price == null)
			{
				price = "-";
			}

			// The catalog entry and the in-app product entry are both looked up by the catalog id
			// as a string.
			Dictionary<string, object> dic = GenericHelper.GetValue (Singleton<cData>.Instance.GameData.LiveCatalogDictionary, catalogItemId.ToString ()) as Dictionary<string, object>;
			Dictionary<string, object> dicofferProduct = GenericHelper.GetValue (Singleton<cData>.Instance.GameData.OffersData.InAppOfferProductDictionary, catalogItemId.ToString ()) as Dictionary<string, object>;
			string productCode = GenericHelper.GetValue (dicofferProduct, "i3412").ToString ();
			// Without a catalog entry the server dict is dropped, so GetRemainingTime then reports
			// the offer as expired.
			if (dic != null)
			{
				Singleton<cData>.Instance.GameData.OffersData.AvailableOffer = new mOffer (dic, catalogItemId, startTime, productCode);
				Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.Price = price;
			} else
			{
				Singleton<cData>.Instance.GameData.OffersData.EnableOfferServerDict = null;
			}
		}
	}

	public void AddOfferInGameData (Dictionary<string, object> serverDic)
	{
		// Only the first dict in the server list is kept. A missing or empty list leaves the
		// stored dict as it was.
		List<object> offerTempList = GenericHelper.GetValue<string, object> (serverDic, "i3260") as List<object>;

		if (offerTempList != null && offerTempList.Count > 0)
		{
			Singleton<cData>.Instance.GameData.OffersData.EnableOfferServerDict = offerTempList [0] as Dictionary<string, object>;
		}
	}

	public void BuyBtnClicked ()
	{
		// Kept so that the purchase's reply is taken as the offer's (cInAppServer.PurchaseComplete).
		Singleton<cPlayerPrefs>.Instance.PurchasingOfferID = Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.ItemID;
		// Prefs are saved before Purchase starts, so the offer id is stored first. AvailableOffer
		// must be set before this is called.
		Singleton<cPlayerPrefs>.Instance.SavePrefs ();
		Singleton<cInappHelper>.Instance.Purchase (Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.ProductId);
	}

	public void AddOffer (Dictionary<string, object> serverDic) {}
}
