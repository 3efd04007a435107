/*
 * GameController's local notifications (Notifications), cancelled while the game is in front and all
 * scheduled when it goes to the background.
 */
using Notifications;

public partial class GameController
{
	public NotificationsController Notifications { get; private set; }

	partial void CreateNotifications()
	{
		Notifications = new NotificationsController();
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			Notifications.ScheduleAllLocalNotifications();
		}
		else
		{
			Notifications.CancelAllLocalNotifications();
		}
	}
}
