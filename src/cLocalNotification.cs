/*
 * Builds the game's local notifications from current game state and passes each to the
 * ILocalNotification obtained in Awake. ScheduleNotifications is the entry point. When push is
 * enabled and cIso's objects are loaded, it schedules energy and stamina refill, harvest-ready,
 * wilting-crop, real-estate and inactivity notices, each with a delay in seconds and localized
 * text and title from cLocale. Only the two refill notices save their returned id to player prefs,
 * and CancelAllNotifications later reads those ids. Awake must run before any scheduling or
 * cancelling, since it sets the notification object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class cLocalNotification : Singleton<cLocalNotification>
{
	private ILocalNotification notification;
	private object id;

	void Awake ()
	{
		notification = LocalNotificationFactory.Instance.GetObject ();
	}

	/// <summary>
	/// For each pair from cIso, the key fills FMT_NAME in the message and the value is the delay in
	/// seconds.
	/// </summary>
	private void RealStateNotification ()
	{
		List<KeyValuePair<string, int>> plotNameList = Singleton<cIso>.Instance.GetRealStateMaturityTime ();
		Dictionary<string, string> formatedTextDict = new Dictionary<string, string> ();

		for (int i = 0; i < plotNameList.Count; i++)
		{
			formatedTextDict.Add ("FMT_NAME", plotNameList [i].Key);
			string notificationString = Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_REALSTATE_NOTIFICATION", formatedTextDict);
			// Cleared after each format so the next Add of the same FMT_NAME key does not throw.
			formatedTextDict.Clear ();
			notification.Notify (plotNameList [i].Value, notificationString, Singleton<cLocale>.Instance.GetString ("KEY_REALSTATE_NOTIFICATION_TITLE"));
		}
	}

	private void StaminaRefillNotification ()
	{
		// Units left to regenerate after the one already counting down. Cap 10 and stamina 7 give
		// 2, while stamina 9 or 10 give 0.
		int refillExtra = (Singleton<cData>.Instance.PlayerData.StaminaCap - Singleton<cData>.Instance.PlayerData.Stamina - 1 <= 0) ? 0 : Singleton<cData>.Instance.PlayerData.StaminaCap - Singleton<cData>.Instance.PlayerData.Stamina - 1;
		// Seconds until full: the running timer plus one regen period per extra unit, e.g. 120 +
		// 300 * 2 = 720.
		long remainingTime = Singleton<cData>.Instance.GameData.NextStaminaSec + Singleton<cData>.Instance.GameData.StaminaRegen * refillExtra;
		DebugUtility.Debug.Log ("StaminaRefillNotification  remainingTime = " + remainingTime);
		DebugUtility.Debug.Log ("StaminaRefillNotification  localizedText = " + Singleton<cLocale>.Instance.GetString ("KEY_STAMINAREFIL_NOTIFICATION") + " TITLE = " + Singleton<cLocale>.Instance.GetString ("KEY_STAMINAREFIL_NOTIFICATION_TITLE"));
		// Nothing is scheduled when the computed time is zero or less.
		if (remainingTime > 0)
		{
			id = notification.Notify (remainingTime, Singleton<cLocale>.Instance.GetString ("KEY_STAMINAREFIL_NOTIFICATION"), Singleton<cLocale>.Instance.GetString ("KEY_STAMINAREFIL_NOTIFICATION_TITLE"));
		}
		SaveNotificationID (id, kNotifications.STAMINA_REFILL_NOTIFICATION_KEY);
	}

	private void EnergyRefillNotification ()
	{
		// Same formula as stamina, using energy cap, energy, NextEnergySec and EnergyRegen.
		int refillExtra = (Singleton<cData>.Instance.PlayerData.EnergyCap - Singleton<cData>.Instance.PlayerData.Energy - 1 <= 0) ? 0 : Singleton<cData>.Instance.PlayerData.EnergyCap - Singleton<cData>.Instance.PlayerData.Energy - 1;
		long remainingTime = Singleton<cData>.Instance.GameData.NextEnergySec + Singleton<cData>.Instance.GameData.EnergyRegen * refillExtra;
		DebugUtility.Debug.Log ("EnergyRefillNotification  remainingTime = " + remainingTime);
		DebugUtility.Debug.Log ("EnergyRefillNotification  localizedText = " + Singleton<cLocale>.Instance.GetString ("KEY_ENERGYREFIL_NOTIFICATION") + " TITLE = " + Singleton<cLocale>.Instance.GetString ("KEY_ENERGYREFIL_NOTIFICATION_TITLE"));
		if (remainingTime > 0)
		{
			id = notification.Notify (remainingTime, Singleton<cLocale>.Instance.GetString ("KEY_ENERGYREFIL_NOTIFICATION"), Singleton<cLocale>.Instance.GetString ("KEY_ENERGYREFIL_NOTIFICATION_TITLE"));
		}
		SaveNotificationID (id, kNotifications.ENERGY_REFILL_NOTIFICATION_KEY);
	}

	private void UserInactivityNotification ()
	{
		List<KeyValuePair<string, string>> keyList = new List<KeyValuePair<string, string>> ();
		keyList.Add (new KeyValuePair<string, string> ("KEY_FIRST_INACTIVITY_NOTIFICATION", "KEY_FIRST_INACTIVITY_NOTIFICATION_TITLE"));
		keyList.Add (new KeyValuePair<string, string> ("KEY_SECOND_INACTIVITY_NOTIFICATION", "KEY_SECOND_INACTIVITY_NOTIFICATION_TITLE"));
		keyList.Add (new KeyValuePair<string, string> ("KEY_THIRD_INACTIVITY_NOTIFICATION", "KEY_THIRD_INACTIVITY_NOTIFICATION_TITLE"));
		string[] pushNotificationDays;

		// Comma-separated day offsets. For example "1,3,7" gives delays of about 86400, 259200 and
		// 604800 seconds, and the cast drops fractional seconds.
		pushNotificationDays = Singleton<cData>.Instance.GameData.PushNotificationDays.Split (',');
		long remainingTime = 0;

		// Entry i takes its text and title keys from keyList[i], so the list can hold at most
		// three entries.
		for (int i = 0; i < pushNotificationDays.Length; i++)
		{
			remainingTime = (long)DateTime.Now.AddDays (float.Parse (pushNotificationDays [i])).Subtract (DateTime.Now).TotalSeconds;
			notification.Notify (remainingTime, Singleton<cLocale>.Instance.GetString (keyList [i].Key), Singleton<cLocale>.Instance.GetString (keyList [i].Value));
		}
	}

	private void WiltedCropNotification ()
	{
		KeyValuePair<mIsoObjectExt, int> minWiltingCrop = Singleton<cIso>.Instance.GetCropAboutToBeWilted ();

		// A null key means no crop is about to wilt, and then nothing is scheduled.
		if (minWiltingCrop.Key != null)
		{
			mIsoObjectExt cropAboutToWilt = minWiltingCrop.Key;
			string cropName;
			cropName = Singleton<cLocale>.Instance.GetLocalizedDynamicString (cropAboutToWilt.MultiLingualItemName, cropAboutToWilt.ItemName);
			Dictionary<string, string> formatedTextDict = new Dictionary<string, string> () {
				{
					"FMT_NAME",
					cropName
				}
			};
			string notificationString = Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_WILTED_CROP_NOTIFICATION", formatedTextDict);
			int temp = minWiltingCrop.Value;

			// Moves the notice ahead of the wilt time: 5400 s becomes 1800, 3600 becomes a quarter
			// (900), and anything under 60 s stays unchanged.
			if (temp > 3600) // 1 Hour
			{
				temp -= 3600; // 1 Hour
			} else if (temp >= 60) // 1 Minute
			{
				temp = (int)(temp * 0.25f);
			}

			notification.Notify (temp, notificationString, Singleton<cLocale>.Instance.GetString ("KEY_WILTED_CROP_NOTIFICATION_TITLE"));
		}
	}

	private void ReadyToHarvestNotification ()
	{
		List<KeyValuePair<mIsoObjectExt, int>> cropList = Singleton<cIso>.Instance.GetFristToHarvestAndExpenseiveCrop ();
		Dictionary<string, string> formatedTextDict = new Dictionary<string, string> ();

		// Each pair gives a crop, whose localized name fills FMT_NAME, and its delay in seconds.
		// The dictionary is cleared after each crop so the key can be added again.
		if (cropList.Count > 0)
		{
			for (int i = 0; i < cropList.Count; i++)
			{
				mIsoObjectExt cropAboutToReadyToHarvest = cropList [i].Key;
				string itemName;
				itemName = Singleton<cLocale>.Instance.GetLocalizedDynamicString (cropAboutToReadyToHarvest.MultiLingualItemName, cropAboutToReadyToHarvest.ItemName);
				formatedTextDict.Add ("FMT_NAME", itemName);
				string notificationString = Singleton<cLocale>.Instance.GetStringWithFormat ("KEY_HARVEST_CROP_NOTIFICATION", formatedTextDict);
				DebugUtility.Debug.Log ("ReadyToHarvestNotification  remainingTime = " + cropList [i].Value);
				DebugUtility.Debug.Log ("ReadyToHarvestNotification  localizedText = " + notificationString + " TITLE = " + Singleton<cLocale>.Instance.GetString ("KEY_HARVEST_CROP_NOTIFICATION_TITLE"));
				notification.Notify (cropList [i].Value, notificationString, Singleton<cLocale>.Instance.GetString ("KEY_HARVEST_CROP_NOTIFICATION_TITLE"));
				formatedTextDict.Clear ();
			}
		}
	}
	
	private void GoldNotification ()
	{
		Eppy.Tuple<mIsoObjectExt, int> goldTuple = Singleton<cIso>.Instance.GetGoldNotification ();
	}

	/// <summary>
	/// The value comes first and the key second in cPlayerPrefs.SetInt.
	/// </summary>
	private void SaveNotificationID (object id, string key)
	{
		Singleton<cPlayerPrefs>.Instance.SetInt (GenericHelper.IntValue (id), key);
	}

	public void ScheduleNotifications ()
	{
		// Skips all scheduling when push is disabled or cIso has no update objects yet.
		if (!Singleton<cData>.Instance.GameData.IsPushNotificationEnable || Singleton<cIso>.Instance.updateObjectsArray == null)
			return;
		EnergyRefillNotification ();
		StaminaRefillNotification ();
		ReadyToHarvestNotification ();
		WiltedCropNotification ();
		RealStateNotification ();
		UserInactivityNotification ();
	}

	/// <summary>
	/// Cancels only the ids stored under the kNotifications keys, which here are the two refill
	/// notices.
	/// </summary>
	public void CancelAllNotifications ()
	{
		notification.CancelAllNotifications ();
	}
}
