// Stand-in for the custom Android notifications plugin's tracker (AndroidCustomNotifications.Notifications):
// the ids of the scheduled notifications, kept in PlayerPrefs across starts, so that all of them can be
// cancelled on the plugin's Java side (no Android runtime here: the bridge does nothing) and forgotten.
using System.Collections.Generic;
using UnityEngine;

namespace AndroidCustomNotifications.Notifications
{
    public static class NotificationTracker
    {
        private const string KEY = "AndroidCustomNotifications.TrackedIds";

        public static void TrackId(int id)
        {
            List<int> ids = Load();
            if (!ids.Contains(id))
            {
                ids.Add(id);
                PlayerPrefs.SetString(KEY, string.Join(",", ids));
            }
        }

        public static void CancelAll()
        {
            var handler = new AndroidJavaClass("com.zoo.Notifications.NotificationHandler");
            foreach (int id in Load())
            {
                handler.CallStatic("cancelNotifications", id);
            }
            PlayerPrefs.DeleteKey(KEY);
        }

        private static List<int> Load()
        {
            var ids = new List<int>();
            foreach (string part in PlayerPrefs.GetString(KEY, string.Empty).Split(','))
            {
                int id;
                if (int.TryParse(part, out id))
                {
                    ids.Add(id);
                }
            }
            return ids;
        }
    }
}
