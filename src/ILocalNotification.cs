/// <summary>
/// A platform's local notifications, as cLocalNotification schedules and cancels them.
/// </summary>
public interface ILocalNotification
{
	object Notify(long secondsFromNow, string text, string title = "");
	void CancelAllNotifications();
}
