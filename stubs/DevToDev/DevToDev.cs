// Stand-in for the DevToDev analytics SDK (namespaces DevToDev and DevToDev.Analytics): custom events
// are logged with their parameters, and the push manager keeps what the game sets on it. No push
// service is here, so its callbacks are never raised; nothing is sent.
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

        public static Action<IDictionary<string, string>> PushReceived { get; set; }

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
