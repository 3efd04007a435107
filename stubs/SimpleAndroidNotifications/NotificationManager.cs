// Stand-in for the Android local notifications asset's NotificationManager and NotificationParams
// (Assets.SimpleAndroidNotifications; the project holds the asset's other files, such as its
// NotificationIcon enum, which the stand-in can't name, so SmallIcon takes any enum value). There is no
// device to post on: a scheduled notification is logged.
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public bool Sound;
        public bool Vibrate;
        public bool Light;
        public Enum SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
        public string ChannelId;
        public string ChannelName;
    }

    public static class NotificationManager
    {
        public static void SendCustom(NotificationParams notificationParams)
        {
            Debug.Log("Notification " + notificationParams.Id + " scheduled in " + (int)notificationParams.Delay.TotalSeconds + "s: "
                + notificationParams.Title + " - " + notificationParams.Message);
        }
    }
}
