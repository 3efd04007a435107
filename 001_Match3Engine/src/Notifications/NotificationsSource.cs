/*
 * Asset holding how a notification looks and behaves. AndroidNotificationSystem's source-based
 * path reads these fields and hands them to the notification builder setter of the same meaning.
 */
using UnityEngine;
using AndroidCustomNotifications.Notifications;

namespace Notifications
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Notifications/Source")]
    public class NotificationsSource : ScriptableObject
    {
        [Header("Android Settings")]
        public string titleColorKey = "title_color";
        public string bodyColorKey = "body_color"; 
        public string smallIcon = "small_icon"; 
        public string largeIcon = "big_icon"; 
        public string background;
        public string channelId;
        public string channelName;
        public bool useCustomLayout = true;
        public string ticker; 
        public int defaults; 
        public bool autoCancel; 
        public string sound; 
        /// <summary>
        /// Passed to the builder as it is, together with the timing, repeat and grouping fields
        /// below.
        /// </summary>
        public long[] vibratePattern; 
        public long when; 
        public bool isRepeating; 
        public long interval; 
        public int number; 
        public bool alertOnce; 
        public string group; 
        public string sortKey; 
        public string additionalData;
        
        [Header("iOS Settings")]
        public string imageName = "daily";
    }
}
