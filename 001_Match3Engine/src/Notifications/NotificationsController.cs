/*
 * Owns the platform notification system and the settings asset that lists the notification items.
 * The constructor loads the settings, creates the system, registers it and cancels everything
 * already pending. ScheduleAllLocalNotifications then calls Notify on each enabled item. Each item
 * passes its requests back through GameController's controller to ScheduleLocalNotification, which
 * hands them on to the platform system.
 */
using UnityEngine;
using Notifications;

namespace Notifications {
public class NotificationsController
{
	private const string ASSET_PATH = "Notifications";
	private const string ASSET_NAME = "NotificationsSettings";

	private INotificationSystem _notificationSystem;
	
	private NotificationsSettings _settings;
	
	/// <summary>
	/// Loads the asset again on first use if the constructor's load gave null, so later calls can
	/// still pick it up.
	/// </summary>
	private NotificationsSettings Settings {
		get {
			if (_settings == null)
			{
				_settings = MonoSingleton<AssetBundlesLoader>.Instance.GetSettingsAsset<NotificationsSettings>("settings", ASSET_PATH, ASSET_NAME, "asset");
			}
			return _settings; 
		}
	}
	
	public NotificationsController() {
		_settings = MonoSingleton<AssetBundlesLoader>.Instance.GetSettingsAsset<NotificationsSettings>("settings", ASSET_PATH, ASSET_NAME, "asset");
		_notificationSystem = GetNotificationSystem();
		if (_notificationSystem != null)
		{
			_notificationSystem.RegisterForNotifications();
			// Cancelling right after construction clears notifications left over from an earlier
			// run before the items schedule new ones.
			_notificationSystem.CancelAllLocalNotifications();
		}
		
	}
		
	public void ScheduleAllLocalNotifications() {
		// With pushes disabled, or when no settings asset can be loaded, no item is asked to
		// notify.
		if (!MonoSingleton<RemoteNotifications>.Instance.IsPushesEnabled() || Settings == null) {
			return;
		}
		
		for (int i = 0; i < Settings.Count; i++) {
			NotificationsItem item = Settings.items[i];
			if (!item.isEnabled) {
				continue;	
			}
			item.Notify();
		}
	}

	public void ScheduleLocalNotification(LocalNotification localNotification) {
		if (_notificationSystem != null) {
			_notificationSystem.ScheduleLocalNotification(localNotification);
		}
	}
	
	public void ScheduleLocalNotification(long scheduleTime, string title, string body, NotificationsSource source) {
		if (_notificationSystem != null) {
			_notificationSystem.ScheduleLocalNotification(scheduleTime, title, body, source);
		}
	}

	public void CancelAllLocalNotifications() {
		// Cancelling happens only while pushes are enabled, so with pushes disabled any
		// notifications already pending stay scheduled.
		if (MonoSingleton<RemoteNotifications>.Instance.IsPushesEnabled() && _notificationSystem != null) {
			_notificationSystem.CancelAllLocalNotifications();
		}
	}

	/// <summary>
	/// Always returns the Android system here, so the null checks in this class only take effect if
	/// this method returns null.
	/// </summary>
	private INotificationSystem GetNotificationSystem() {
		return new Notifications.AndroidNotificationSystem();
	}
}
}
