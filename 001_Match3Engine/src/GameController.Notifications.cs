/*
 * GameController's notifications: the interface's "new" marks (UINotifications), set unviewed again
 * on each scene load as they ask, and the local notifications (Notifications), cancelled while the
 * game is in front and all scheduled when it goes to the background.
 */
using Notifications;

public partial class GameController
{
	public UINotificationsController UINotifications { get; private set; }

	public NotificationsController Notifications { get; private set; }

	partial void CreateNotifications()
	{
		UINotifications = new UINotificationsController();
		Notifications = new NotificationsController();
	}

	partial void OnNotificationsLevelChanged(string levelName)
	{
		UINotifications.OnLevelChanged(levelName);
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
