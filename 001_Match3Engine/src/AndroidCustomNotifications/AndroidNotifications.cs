/*
 * Wraps a Java notification handler class through Unity's Android interop. A static constructor
 * looks up the class once and logs the extras of the launching intent, and each public method
 * forwards to a matching static Java method. If the lookup fails or throws, the handle stays null:
 * every call then returns without acting, and getVersion returns -1. Scheduled IDs are also passed
 * to NotificationTracker, and cancelAll goes through NotificationTracker rather than the Java
 * class.
 */
using UnityEngine;

namespace AndroidCustomNotifications
{
    namespace Notifications
    {
        public class AndroidNotifications
        {
            /// <summary>
            /// Null when the static constructor failed; every method checks it before calling into
            /// Java.
            /// </summary>
            private static AndroidJavaClass notifHandlerClass;

            static AndroidNotifications()
            {
                // An exception escaping a static constructor would make every later use of this
                // type throw TypeInitializationException, so failures are caught here and reported
                // through AppUtils.LogToUnityServer.
                try
                {
                    // Get notif handler class
                    notifHandlerClass = new AndroidJavaClass("com.zoo.Notifications.NotificationHandler");
                    if (notifHandlerClass == null)
                    {
                        Debug.LogError("Class com.zoo.Notifications.NotificationHandler not found");
                        return;
                    }

                    var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                    // Logs the extras and the PluginOwner string of the intent that started the
                    // current activity.
                    var intent = currentActivity.Call<AndroidJavaObject>("getIntent");
                    AndroidJavaObject extras = intent.Call<AndroidJavaObject>("getExtras");
                    if (extras != null)
                    {
                        string s = extras.Call<string>("toString");
                        Debug.Log(s);
                    }
                    var data = intent.Call<string>("getStringExtra", new string[]{"PluginOwner"});
                    Debug.Log(" DATA FROM NOTIFICATION:  "+ data);
                    // Print version
                    Debug.Log("Android notifications plugin loaded. Version: " + getVersion());
                }
                catch (System.Exception e)
                {
                    var message = string.Format("{0} {1}", e.Message, e.StackTrace);
                    AppUtils.LogToUnityServer(message);
                }
            }

            public static float getVersion()
            {
                if (notifHandlerClass == null)
                    return -1;

                var ver = notifHandlerClass.CallStatic<float>("getVersion");
                return ver;
            }

            public static void scheduleNotification(Notification notif)
            {
                if (notifHandlerClass == null)
                    return;

                // track id so we can cancel notification
                NotificationTracker.TrackId(notif.ID);


                // Arguments are passed by position, so their order and types must match the Java
                // method's parameters; the null occupies the slot between AlertOnce and Group.
                notifHandlerClass.CallStatic(
                    "scheduleNotification",
                    notif.ID,
                    notif.Delay,
                    notif.Title,
                    notif.TitleColor,
                    notif.Body,
                    notif.BodyColor,
                    notif.SmallIcon,
                    notif.LargeIcon,
                    notif.Background,
                    notif.ChannelId,
                    notif.ChannelName,
                    notif.UseCustomLayout,
                    notif.Ticker,
                    notif.Defaults,
                    notif.AutoCancel,
                    notif.Sound,
                    notif.VibratePattern,
                    notif.When,
                    notif.IsRepeating,
                    notif.Interval,
                    notif.Number,
                    notif.AlertOnce,
                    null,
                    notif.Group,
                    notif.SortKey,
                    notif.AdditionalData
                );
            }

            public static void cancelNotification(Notification notif)
            {
                // Only the notification's ID is used for cancelling.
                cancelNotification(notif.ID);
            }

            public static void cancelAll()
            {
                // Relies entirely on NotificationTracker and does not check the Java handle here.
                NotificationTracker.CancelAll();
            }

            public static void cancelNotification(int id)
            {
                if (notifHandlerClass == null)
                    return;

                // The Java method name is cancelNotifications, which is called with a single ID.
                notifHandlerClass.CallStatic("cancelNotifications", id);
            }

            public static void clear(int id)
            {
                if (notifHandlerClass == null)
                    return;

                notifHandlerClass.CallStatic("clear", id);
            }

            public static void clearAll()
            {
                if (notifHandlerClass == null)
                    return;

                notifHandlerClass.CallStatic("clearAll");
            }

            public static void showToast(string text)
            {
                if (notifHandlerClass == null)
                    return;

                notifHandlerClass.CallStatic("showToast", text);
            }
        }
    }
}
