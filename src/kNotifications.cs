/*
 * Player-prefs keys for the saved refill notification ids. notificationsKeys lists the keys that
 * CancelAllNotifications walks.
 */
using UnityEngine;

public class kNotifications
{
	public static readonly string[] notificationsKeys = new string[] { STAMINA_REFILL_NOTIFICATION_KEY, ENERGY_REFILL_NOTIFICATION_KEY };
	public const string STAMINA_REFILL_NOTIFICATION_KEY = "STAMINA_REFILL_NOTIFICATION";
	public const string ENERGY_REFILL_NOTIFICATION_KEY = "ENERGY_REFILL_NOTIFICATION";
}
