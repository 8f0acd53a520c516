/*
 * Logs notifications reported by EtceteraAndroidManager while the component is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class eLocalNotification : MonoBehaviour
{
	public eLocalNotification ()
	{
	}

	void OnEnable ()
	{
		// Subscribed here and removed in OnDisable, so the static event does not keep calling a
		// disabled or destroyed component.
		EtceteraAndroidManager.notificationReceivedEvent += LocalNotificationReceivedEvent;
	}

	void OnDisable ()
	{
		// remove the event handler
		EtceteraAndroidManager.notificationReceivedEvent -= LocalNotificationReceivedEvent;
	}

	void LocalNotificationReceivedEvent (string extraData)
	{
		DebugUtility.Debug.Log ("notificationReceivedEvent: " + extraData);
	}

	void LocalNotificationWasReceivedEvent (IDictionary extraData)
	{
		DebugUtility.Debug.Log ("notificationReceivedEvent: " + extraData);
	}

	void LocalNotificationWasReceivedAtLaunchEvent (IDictionary extraData)
	{
		DebugUtility.Debug.Log ("notificationReceivedEvent: " + extraData);
	}
}
