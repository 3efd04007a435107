/*
 * Schedules a lives-recovered notice at the time of the next heart, but only while the game
 * reports it is waiting for one.
 */
using UnityEngine;

namespace Notifications
{
    public class NotificationsLivesRecoveredItem : NotificationsItem
    {
        public override void Notify()
        {
            int nextLifeTime;
            if (MonoSingleton<GameController>.Instance.IsWaitingForNextHeart(out nextLifeTime))
            {
                // The out value is used directly as the absolute target time, with neither the
                // current time nor ScheduleDelay added.
                int targetTime = nextLifeTime;
                ScheduleLocalNotification(targetTime, GetLocalizedTitle(), GetRandomLocalizedText());            
            }
        }
    }
}
