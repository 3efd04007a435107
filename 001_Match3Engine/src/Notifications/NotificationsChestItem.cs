/*
 * Schedules a chest reminder ScheduleDelay seconds from now. It does so only while the named
 * special event exists and is available, and while that event's reward-for-levels part reports
 * progress.
 */
using UnityEngine;

namespace Notifications
{
    public class NotificationsChestItem : NotificationsItem
    {
        public string ChestEventId;
        
        public override void Notify()
        {
            SpecialEventItem chestEvent = MonoSingleton<GameController>.Instance.SpecialEvents.GetSpecialItemById(ChestEventId);
            if (chestEvent == null || !chestEvent.IsAvailable()) {
                return;
            }
            RewardForNLevelsPart part = chestEvent.GetPart<RewardForNLevelsPart>();
            if (!part.CheckProgress()) {
                return;
            }
            
            // The delay is relative to the moment Notify runs, not to any time stored on the
            // event.
            int time = DateTimeUtils.GetCurrentTime() + ScheduleDelay;
            ScheduleLocalNotification(time, GetLocalizedTitle(), GetRandomLocalizedText());
        }
    }
}
