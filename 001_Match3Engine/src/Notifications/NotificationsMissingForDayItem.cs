/*
 * Schedules come-back reminders a set number of days from now, one for each entry.
 */
using UnityEngine;

namespace Notifications
{
    public class NotificationsMissingForDayItem : NotificationsItem
    {
        public int[] DaysToRemeber;

        public override void Notify()
        {
            for (int i = 0; i < DaysToRemeber.Length; ++i)
            {
                // Days are turned into seconds: entries 1 and 3 give reminders 86400 and 259200
                // seconds from now, with texts 0 and 1.
                int addTime = DaysToRemeber[i] * 86400;
                int targetTime = DateTimeUtils.GetCurrentTime() + addTime;
                ScheduleLocalNotification(targetTime, GetLocalizedTitle(), GetLocalizedText(i));            
            }
        }
    }
}
