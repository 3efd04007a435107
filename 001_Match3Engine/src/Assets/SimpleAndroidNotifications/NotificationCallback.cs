/*
 * A plain record of a notification's integer id and string data.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Assets.SimpleAndroidNotifications
{
    public class NotificationCallback
    {
        public int Id;
        public string Data;
    }
}
