/*
 * Schedules reminders ahead of a special event's end, one for each configured offset in seconds
 * before the end, and pairs offset i with text i.
 */
using UnityEngine;

namespace Notifications
{
    public class NotificationsEventEndItem : NotificationsItem
    {
        public string EventItemId;
        public int[] SecondsToEnd;
        
        public override void Notify()
        {
            SpecialEventItem eventItem = MonoSingleton<GameController>.Instance.SpecialEvents.GetSpecialItemById(EventItemId);
            if (eventItem == null || !eventItem.IsAvailable()) {
                return;
            }
            for (int i = 0; i < SecondsToEnd.Length; ++i)
            {
                // With 7200 seconds left, an offset of 3600 fires in an hour. An offset of 86400
                // gives a negative value and is skipped.
                int time = eventItem.GetSecondsLeft() - SecondsToEnd[i];
                if (time <= 0) {
                    continue;
                }
                time = DateTimeUtils.GetCurrentTime() + time;
                // An index past the text keys falls back to the first key inside GetLocalizedText.
                ScheduleLocalNotification(time, GetLocalizedTitle(), GetLocalizedText(i));
            }
        }
    }
}
