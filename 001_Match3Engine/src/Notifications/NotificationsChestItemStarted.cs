/*
 * Schedules a local notification for a chest starter event. This only happens while the event is
 * available, can run, and is inside its launch window.
 */
using UnityEngine;

namespace Notifications
{
    public class NotificationsChestItemStarted : NotificationsItem
    {
        public string ChestEventId;
        
        public override void Notify()
        {
            EventStarter eventStarter = MonoSingleton<GameController>.Instance.SpecialEvents.GetSpecialItemById(ChestEventId) 
                                        as EventStarter;
            
            if (eventStarter == null || !eventStarter.IsAvailable())
            {
                return;
            }
            
            StarterPart starter = eventStarter.StarterPart;

            var lastLaunchTime = eventStarter.launchTime;

            // Returns early unless the current time is between launchTime and launchTime +
            // launchEventDuration. For example, launchTime 1000 with duration 300 accepts times
            // from 1000 to 1300.
            if (!starter.CanRun() ||
                DateTimeUtils.GetCurrentTime() < lastLaunchTime ||
                DateTimeUtils.GetCurrentTime() > lastLaunchTime + starter.launchEventDuration)
            {
                return;
            }
            
            // The notification is set to fire ScheduleDelay after the launch window ends.
            ScheduleLocalNotification(lastLaunchTime + ScheduleDelay + starter.launchEventDuration,
                GetLocalizedTitle(),
                GetRandomLocalizedText());
        }
    }
}
