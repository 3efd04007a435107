/*
 * A platform's way of posting the game's local notifications (Android's plugin, or the game server's
 * Facebook notifications): registering for them, scheduling one (a prepared notification, or a title and
 * body at a time, dressed as the source says) and cancelling all that are scheduled.
 */
namespace Notifications
{
	public interface INotificationSystem
	{
		void RegisterForNotifications();

		void ScheduleLocalNotification(LocalNotification localNotification);

		void ScheduleLocalNotification(long scheduleTime, string title, string body, NotificationsSource source);

		void CancelAllLocalNotifications();
	}
}
