// Stand-in for the DevToDev analytics SDK (namespaces DevToDev and DevToDev.Analytics): custom events
// are logged with their parameters, and the push manager keeps what the game sets on it. No push
// service is here: with the GAME_PUSH_REWARD setting, one push whose data carries that reward token
// ("reward_token") is delivered when the game first sets its receiver (RemoteNotifications, once for
// each start of the game); otherwise no callback is raised. Nothing is sent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DevToDev
{
    public class CustomEventParams
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public void AddParam(string key, int value) { Values[key] = value; }

        public void AddParam(string key, double value) { Values[key] = value; }

        public void AddParam(string key, string value) { Values[key] = value; }
    }

    public static class PushManager
    {
        public static string FirebaseSenderId { get; set; }

        public static bool PushNotificationsEnabled { get; set; }

        private static Action<IDictionary<string, string>> _pushReceived;
        private static object _pushDeliveredTo;

        public static Action<IDictionary<string, string>> PushReceived
        {
            get { return _pushReceived; }
            set
            {
                _pushReceived = value;
                string token = Environment.GetEnvironmentVariable("GAME_PUSH_REWARD");
                if (value == null || string.IsNullOrEmpty(token) || value.Target == _pushDeliveredTo) return;
                _pushDeliveredTo = value.Target;
                value(new Dictionary<string, string> { { "reward_token", token } });
            }
        }

        public static Action<PushMessage, ActionButton> PushOpened { get; set; }

        public static Action<string> PushTokenFailed { get; set; }

        public static Action<string> PushTokenReceived { get; set; }
    }

    public class PushMessage
    {
    }

    public class ActionButton
    {
    }
}

namespace DevToDev.Analytics
{
    public static class DTDAnalytics
    {
        public static void CustomEvent(string eventName)
        {
            Debug.Log("DevToDev: event " + eventName);
        }

        public static void CustomEvent(string eventName, CustomEventParams parameters)
        {
            Debug.Log("DevToDev: event " + eventName + " {" + string.Join(", ", parameters.Values.Select(p => p.Key + ": " + p.Value)) + "}");
        }
    }
}
