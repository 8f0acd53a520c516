/*
 * Schedules local notifications through EtceteraAndroid and keeps the plugin's id for the latest
 * one in notificationId, also returning it boxed as object. Cancelling reads each id saved under
 * the kNotifications keys from player prefs, using -1 when none was saved, and cancels it.
 */
using UnityEngine;

public class AndroidLocalNotification : ILocalNotification
{
	private int notificationId;

	public AndroidLocalNotification ()
	{}

	/// <summary>
	/// cLocalNotification always passes three arguments, which selects this overload over the
	/// longer one.
	/// </summary>
	public object Notify (long secondsFromNow, string text, string title = "")
	{
		notificationId = EtceteraAndroid.scheduleNotification (secondsFromNow, title, string.Empty, text, string.Empty, -1);
		return notificationId;
	}


	public object Notify (long secondsFromNow, string text, string title = "", string subTitle = "", string note = "", string smallIcon = "", string largeIcon = "")
	{
		notificationId = EtceteraAndroid.scheduleNotification (secondsFromNow, title, subTitle, text, note, smallIcon, largeIcon, -1);
		return notificationId;
	}

	public void CancelAllNotifications ()
	{
		int numberId;
		for (int i = 0; i < kNotifications.notificationsKeys.Length; i++)
		{
			numberId = Singleton<cPlayerPrefs>.Instance.GetInt (kNotifications.notificationsKeys [i], -1);
			EtceteraAndroid.cancelNotification (numberId);
		}
	}
}
