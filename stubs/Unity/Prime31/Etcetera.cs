// Stand-in for Prime31 Etcetera for Android (headless): local notifications are recorded and printed as scheduled
// and cancelled, the inline web view's address is recorded and printed as it opens and closes.
using System;
using System.Collections.Generic;

/// <summary>A scheduled local notification, as recorded by EtceteraAndroid.</summary>
public sealed class ScheduledNotification
{
	public int Id;
	public long SecondsFromNow;
	public string Title;
	public string Subtitle;
	public string TickerText;
	public string ExtraData;
}

public static class EtceteraAndroid
{
	static int lastNotificationId;

	static EtceteraAndroid()
	{
		UnityEngine.Headless.Loop.OnReset(() => { ScheduledNotifications.Clear(); InlineWebViewUrl = null; });
	}

	/// <summary>Notifications scheduled and not cancelled (for the player and tests).</summary>
	public static readonly List<ScheduledNotification> ScheduledNotifications = new List<ScheduledNotification>();

	/// <summary>The url of the inline web view on screen, or null.</summary>
	public static string InlineWebViewUrl { get; private set; }

	/// <summary>Records the notification and answers its id (1, 2, 3, ...). No notification is ever shown.</summary>
	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode = -1)
	{
		int id = ++lastNotificationId;
		ScheduledNotifications.Add(new ScheduledNotification
		{
			Id = id, SecondsFromNow = secondsFromNow, Title = title, Subtitle = subtitle, TickerText = tickerText, ExtraData = extraData,
		});
		// what the phone will show then
		Console.WriteLine("notification " + id + " at " + DateTime.Now.AddSeconds(secondsFromNow).ToString("yyyy-MM-dd HH:mm:ss") +
			" (in " + secondsFromNow + " s): " + title + ": " + tickerText);
		return id;
	}

	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData,
		string smallIcon, string largeIcon, int requestCode = -1)
	{
		return scheduleNotification(secondsFromNow, title, subtitle, tickerText, extraData, requestCode);
	}

	public static void cancelNotification(int notificationId)
	{
		if (ScheduledNotifications.RemoveAll(n => n.Id == notificationId) > 0) Console.WriteLine("notification " + notificationId + " cancelled");
	}

	public static void inlineWebViewShow(string url, int x, int y, int width, int height)
	{
		InlineWebViewUrl = url;
		Console.WriteLine("web view: " + url);
	}

	public static void inlineWebViewClose()
	{
		if (InlineWebViewUrl != null) Console.WriteLine("web view closed: " + InlineWebViewUrl);
		InlineWebViewUrl = null;
	}
}

public static class EtceteraAndroidManager
{
#pragma warning disable CS0067 // no notification arrives headless
	public static event Action<string> notificationReceivedEvent;
#pragma warning restore CS0067
}
