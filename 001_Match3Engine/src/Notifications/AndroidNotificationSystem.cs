/*
 * Schedules local notifications on Android through two separate paths, and both take an absolute
 * time and turn it into a delay from now. The source-based path builds a styled notification with
 * a custom-notifications builder, copies every styling value from the NotificationsSource, and
 * takes ids from a counter kept in PlayerPrefs. The LocalNotification path uses a simpler
 * notification manager with fixed sound, vibration, light and icons, and picks a random id. Both
 * paths drop times that are already past. Registration does nothing on this platform.
 */
using System;
using UnityEngine;
using AndroidCustomNotifications.Notifications;

namespace Notifications {
public class AndroidNotificationSystem : INotificationSystem
{
    /// <summary>
    /// PlayerPrefs key holding the last id handed out by GetNextId, so ids keep counting up across
    /// sessions.
    /// </summary>
    private const string PP_ANDROID_LAST_NOTIFICATION_ID = "AndroidLastNotificationId";
    
    public void CancelAllLocalNotifications()
    {
        AndroidNotifications.cancelAll();
    }

    public void RegisterForNotifications() {
    }

    public void ScheduleLocalNotification(long scheduleTime, string title, string body, NotificationsSource source) {
        // Turns the absolute target time into seconds from now; a time at or before now schedules
        // nothing.
        long time = scheduleTime - DateTimeUtils.GetCurrentTime();
        if (time <= 0) {
            return;
        }
        
        NotificationBuilder nb = new NotificationBuilder(GetNextId(), title, body);
        // The builder delay is in milliseconds, so a target 90 seconds away gives a delay of
        // 90000.
        nb.setDelay(time * 1000);
			
        // Every field of the source is passed to the builder setter of the same meaning, so the
        // whole look and behaviour is set by the asset.
        nb.setTitleColor(source.titleColorKey);
        nb.setBodyColor(source.bodyColorKey);
        nb.setSmallIcon(source.smallIcon);
        nb.setLargeIcon(source.largeIcon);
        nb.setBackground(source.background);
        nb.setChannelId(source.channelId);
        nb.setChannelName(source.channelName);
        nb.setUseCustomLayout(source.useCustomLayout);
			
        nb.setTicker(source.ticker);
        nb.setDefaults(source.defaults);
        nb.setAutoCancel(source.autoCancel);
        nb.setSound(source.sound);
        nb.setVibrate(source.vibratePattern);
        nb.setWhen(source.when);
        nb.setRepeating(source.isRepeating);
        nb.setInterval(source.interval);
        nb.setAlertOnlyOnce(source.alertOnce);
        nb.setGroup(source.group);
        nb.setSortKey(source.sortKey);
        nb.setAdditionalData(source.additionalData);

        AndroidNotifications.scheduleNotification(nb.build());
        
        if (ResourceManager.GetGeneralSettings().DebugMode) {
            Debug.Log("SCHEDULE NOTIFICATION " + title + " " + body + " " + time);
        }
    }
    
    public void ScheduleLocalNotification(LocalNotification localNotification)
    {
        // Same past-time check as the other overload, but in int, because LocalNotification holds
        // its time as int.
        int time = localNotification.scheduledTime - DateTimeUtils.GetCurrentTime();
        if (time <= 0) {
            return;
        }
        
        // The id is random rather than taken from GetNextId, so this path does not advance the
        // stored counter.
        Assets.SimpleAndroidNotifications.NotificationParams np = new Assets.SimpleAndroidNotifications.NotificationParams
        {
            Id = UnityEngine.Random.Range(0, int.MaxValue),
            Delay = System.TimeSpan.FromSeconds(time),
            Title = localNotification.notificationTitle,
            Message = localNotification.notificationText,
            Ticker = localNotification.notificationText,
            Sound = true,
            Vibrate = true,
            Light = true,
            SmallIcon = Assets.SimpleAndroidNotifications.NotificationIcon.Small,
            SmallIconColor = Color.white,
            LargeIcon =
                "ic_stat_large2",
            ChannelId = localNotification.channelId,
            ChannelName = localNotification.channelName,
        };

        Assets.SimpleAndroidNotifications.NotificationManager.SendCustom(np); 
        if (ResourceManager.GetGeneralSettings().DebugMode) {
            Debug.Log("SCHEDULE NOTIFICATION " + localNotification.notificationTitle + " " + localNotification.notificationText + " " + time);
        }
    }
    
    /// <summary>
    /// Returns 1 when no id has been stored yet, and otherwise the stored id plus one. Either way
    /// the result is saved first, so a stored 5 gives 6 and leaves 6 stored.
    /// </summary>
    private int GetNextId() {
        int id = 1;
        if (PlayerPrefs.HasKey(PP_ANDROID_LAST_NOTIFICATION_ID)) {
            id = PlayerPrefs.GetInt(PP_ANDROID_LAST_NOTIFICATION_ID);
            id = id + 1;
			
        }
        PlayerPrefs.SetInt(PP_ANDROID_LAST_NOTIFICATION_ID, id);
        return id; 
    }
}
}
