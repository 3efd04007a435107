// Stand-in for the AppsFlyer SDK's AppsFlyer: the in-app events that the game sends are logged (no
// network), with their values.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AppsFlyerSDK
{
    public static class AppsFlyer
    {
        public static void sendEvent(string eventName, Dictionary<string, string> eventValues)
        {
            string values = eventValues == null ? "" : string.Join(", ", eventValues.Select(x => x.Key + ": " + x.Value));
            Debug.Log("AppsFlyer: event " + eventName + " {" + values + "}");
        }
    }
}
