/*
 * Sends notification requests to the game server instead of scheduling them on the device. Each
 * request carries only the title and the number of seconds until the target time, and the body and
 * styling source are ignored. Cancel and register do nothing.
 */
using UnityEngine;

namespace Notifications
{
    public class FacebookNotificationsSystem : INotificationSystem
    {
        public void CancelAllLocalNotifications()
        {}

        public void RegisterForNotifications() {}

        public void ScheduleLocalNotification(LocalNotification localNotification)
        {
            // A scheduled time of zero or less leaves time at 0, so the server is not called.
            int time = 0;
            if (localNotification.scheduledTime > 0) {
                time = localNotification.scheduledTime - DateTimeUtils.GetCurrentTime();
            }
            
            if (time > 0)
            {
                GameServer.Instance.ScheduleFBNotification(localNotification.notificationTitle, time);
            }
        }

        public void ScheduleLocalNotification(long scheduleTime, string title, string body, NotificationsSource source) {
            int time = 0;
            if (scheduleTime > 0) {
                // The seconds-until value is cast to int before it is sent, since the server call
                // takes an int delay.
                time = (int)(scheduleTime - DateTimeUtils.GetCurrentTime());
            }
            
            if (time > 0) {
                GameServer.Instance.ScheduleFBNotification(title, time);
            }
        }
    }
}
