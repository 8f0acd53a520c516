/*
 * Creates one shared factory lazily under a lock, and each GetObject call returns a new
 * AndroidLocalNotification as the ILocalNotification.
 */
using UnityEngine;

public class LocalNotificationFactory
{
	private static LocalNotificationFactory instance;
	private static object _lock = new object ();

	#region public properties
	public static LocalNotificationFactory Instance {
		get {
			lock (_lock) {
				if (instance == null) {
					instance = new LocalNotificationFactory ();
				}
				return instance;
			}
		}
	}
	#endregion

	public ILocalNotification GetObject ()
	{
		return new AndroidLocalNotification ();
	}
}
