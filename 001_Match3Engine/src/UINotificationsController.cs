/*
 * The "new" marks of the UI (GameController.UINotifications). It holds the notifiers that
 * UINotificationLoader lists, each under a key and perhaps a parent key. A UINotification shows
 * the mark of its key: how many of the notifiers under that key (the key's own and its children's,
 * down the tree) are available. Viewing a mark sets its notifier viewed; a notifier that asks for it
 * is set unviewed again on each scene load. Every change refreshes the marks on screen.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine;

public class UINotificationsController
{
	private readonly List<Notifier> _notifiers;

	public UINotificationsController()
	{
		_notifiers = new List<Notifier>(new UINotificationLoader().LoadUINotifications());
	}

	public void UpdateNotifier(UINotification notification)
	{
		int count = GetAvailableCount(notification.Key);
		notification.Activate(count > 0, count);
	}

	public void ViewNotifier(UINotification notification)
	{
		SetViewedNotifier(notification.Key, true);
	}

	public void SetViewedNotifier(string key, bool viewed)
	{
		SavesData savesData = MonoSingleton<StorageController>.Instance.SavesData;
		foreach (Notifier notifier in _notifiers)
		{
			if (notifier.Key == key)
			{
				notifier.SetViewed(viewed, savesData);
			}
		}
		RefreshAll();
	}

	public void OnLevelChanged(string levelName)
	{
		SavesData savesData = MonoSingleton<StorageController>.Instance.SavesData;
		foreach (Notifier notifier in _notifiers)
		{
			if (notifier.ShoudlClearViewedOnSceneLoad())
			{
				notifier.SetViewed(false, savesData);
			}
		}
	}

	private int GetAvailableCount(string key)
	{
		SavesData savesData = MonoSingleton<StorageController>.Instance.SavesData;
		int count = 0;
		foreach (Notifier notifier in _notifiers)
		{
			if (notifier.Key == key && notifier.IsAvailable(savesData))
			{
				count++;
			}
			else if (notifier.ParentKey == key && notifier.Key != key)
			{
				count += GetAvailableCount(notifier.Key);
			}
		}
		return count;
	}

	private static void RefreshAll()
	{
		foreach (UINotification notification in Object.FindObjectsOfType<UINotification>())
		{
			notification.UpdateGameObject();
		}
	}
}
