/*
 * Asset that lists the notification items the controller walks through when scheduling.
 */
using UnityEngine;
using System.Collections.Generic;
using AndroidCustomNotifications.Notifications;

namespace Notifications {
[CreateAssetMenu(menuName = "Scriptable Objects/Notifications/Settings")]
public class NotificationsSettings : ScriptableObject
{
    [SerializeField]
    public List<NotificationsItem> items = new List<NotificationsItem>();

    public int Count {
        get { return items.Count; }
    }

    public NotificationsItem GetItem(string key) {
        // List.Find gives the first item with a matching key, or null when no item matches.
        return items.Find(x => x.NotificationKey == key);
    }
}
}
