/*
 * Reminder to enable push notifications, shown only while remote notifications still need
 * configuration and the player has reached the minimum level. It keeps no counters, and a click
 * queues the push dialog, whose result goes to RemoteNotifications.
 */
using Assets.Scripts.Core;
using UnityEngine;
using Object = UnityEngine.Object;

public class NotifyMeReminder : ReminderEventItem
{
	public override bool CheckForReminder()
	{
		if (!MonoSingleton<RemoteNotifications>.Instance.IsConfigurationRequired())
			return false;
		
		var level = MonoSingleton<StorageController>.Instance.Progress.Match3Level;
		return level >= _minLevel;
	}

	public override void UpdateReminder()
	{
	}


	public override void OnIconClick()
	{
		ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(
			"AskForPushesDialog",
			OnPushesPopupCallback
		);
	}

	private void OnPushesPopupCallback(PopupCallbackParameters obj)
	{
		MonoSingleton<RemoteNotifications>.Instance.OnPushesPopupCallback(obj);
	}
}
