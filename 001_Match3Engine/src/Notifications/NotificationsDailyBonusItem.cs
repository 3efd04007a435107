/*
 * Schedules daily-bonus reminders for a set number of consecutive days, counted from the bonus's
 * last update time. The time is rebuilt on the local clock: it uses the server time when it is
 * reliable, or the local clock when the bonus runs on the local system.
 */
using System;
using UnityEngine;

namespace Notifications
{
    public class NotificationsDailyBonusItem : NotificationsItem
    {
        
        public int DaysToRepeatFor = 7;

        public string DefaultKey = "DailyBonus";
        
        public override void Notify()
        {
            if (MonoSingleton<GameController>.Instance.DailyBonus == null) {
                return;
            }
            
            DailyBonusData settings = MonoSingleton<GameController>.Instance.DailyBonus.Data; 
            
            int lastUpdateDate = MonoSingleton<GameController>.Instance.DailyBonus.LastUpdateDate;
            // No positive last-update time means there is no base to count from, so nothing is
            // scheduled.
            if (lastUpdateDate <= 0) {
                return;
            }
            
            GameServerTimerResult result = GameServer.Instance.GetServerTime();
            // Runs even when the local system is used for the current time, so an unreliable
            // server time always stops scheduling.
            if (result.status != GameServerTimerStatus.Reliable) {
                return;
            }
            
            TimeSpan offset = DateTime.Now - DateTime.UtcNow;
            // Moves the last update back by the local-minus-UTC offset; at UTC+3 that is 10800
            // seconds earlier.
            DateTime baseTime = DateTimeUtils.UnixTimeToDateTime(lastUpdateDate).Subtract(offset);
            int currentTime = !MonoSingleton<GameController>.Instance.DailyBonus.IsLocalSystemActivated() ? 
                result.value :
                DateTimeUtils.GetCurrentTime();
            
            int sabsoluteCurrentTime = DateTimeUtils.DateTimeToUnixTime(baseTime);
            int diff = currentTime - sabsoluteCurrentTime;
            // Works out to the shifted last update plus ScheduleDelay, moved onto the local clock.
            // For example, base 1000, server time 5000 and local time 5010 give diff 4000, so time
            // is 1010 plus ScheduleDelay.
            int time = DateTimeUtils.GetCurrentTime() - diff + ScheduleDelay;
            if (time <= 0) {
                return;
            }
            
            int currentDay = MonoSingleton<GameController>.Instance.DailyBonus.CurrentDay;
            // Each copy is one day (86400 seconds) later, and all copies use the text chosen for
            // the current bonus day.
            for (int i = 0; i < DaysToRepeatFor; i++) {
                ScheduleLocalNotification(time + i * 86400, 
                    GetLocalizedTitle(), 
                    GetLocalizedText(currentDay));  
             }
        }
    }
}
