// Stand-in for the Adjust SDK (com.adjust.sdk): tracking an event logs its token; nothing is sent.
using UnityEngine;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public AdjustEvent(string eventToken)
        {
            EventToken = eventToken;
        }

        public string EventToken { get; private set; }
    }

    public static class Adjust
    {
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            Debug.Log("Adjust: event " + adjustEvent.EventToken);
        }
    }
}
