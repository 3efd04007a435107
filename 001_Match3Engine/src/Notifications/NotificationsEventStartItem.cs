/*
 * Schedules a single reminder at a special event's start date, provided the event passes its
 * conditions and has not started yet.
 */
using UnityEngine;

namespace Notifications
{
    public class NotificationsEventStartItem : NotificationsItem
    {
        public string EventItemId;
        
        [ContextMenu("Notify")]
        public override void Notify()
        {
            SpecialEventItem eventItem = MonoSingleton<GameController>.Instance.SpecialEvents.GetSpecialItemById(EventItemId);
            if (eventItem == null) {
                return;
            }
                
            if (eventItem.PassConditions() && eventItem.StartDate > DateTimeUtils.GetCurrentTime())
            {
                // StartDate is used as the absolute target time, so ScheduleDelay is not applied
                // here.
                int time = eventItem.StartDate;
                ScheduleLocalNotification(time, GetLocalizedTitle(), GetRandomLocalizedText());
            }
        }
    }
}
