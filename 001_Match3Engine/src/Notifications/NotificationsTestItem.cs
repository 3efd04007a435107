/*
 * Schedules one notification ScheduleDelay seconds after Notify runs, with a random title and text
 * variant.
 */
using UnityEngine;
using Notifications;

namespace Notifications
{
    public class NotificationsTestItem : NotificationsItem
    {
        
        public override void Notify()
        {
            int time = DateTimeUtils.GetCurrentTime() + ScheduleDelay;
            ScheduleLocalNotification(time, GetLocalizedTitle(), GetRandomLocalizedText());
        }

    }
}
