/*
 * A static entry point for scheduling a local notification from a delay in seconds, a title, text
 * and id, plus an optional source id, image, profile and badge number.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace DorbeRo.Notifications
{
    public static class UTNotificationsiOSManager
    {
        /// <summary>
        /// The "__Internal" library name binds to native code linked statically into the iOS
        /// player.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "_UT_ScheduleNotification")]
        private static extern void _UT_ScheduleNotification(int triggerInSeconds, string title, string text, int id,
            int sourceId = 0, string image = null, string notificationProfile = null, int badgeNumber = -1);

        public static void ScheduleNotification(int triggerInSeconds, string title, string text, int id,
            int sourceId = 0, string image = null, string notificationProfile = null, int badgeNumber = -1)
        {
        }
    }
}
