// Stand-in for the Firebase SDK's app, analytics, Crashlytics, messaging and dynamic links
// (namespaces Firebase, Firebase.Analytics, Firebase.Crashlytics, Firebase.Messaging,
// Firebase.DynamicLinks). Analytics events and Crashlytics keys and logs are logged; nothing is sent.
// The game only imports the app, messaging and dynamic-links namespaces, so their classes are empty.
using UnityEngine;

namespace Firebase
{
    public static class FirebaseApp
    {
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Debug.Log("Firebase Analytics: event " + name);
        }
    }
}

namespace Firebase.Crashlytics
{
    public static class Crashlytics
    {
        public static void SetUserId(string identifier)
        {
            Debug.Log("Crashlytics: user id " + identifier);
        }

        public static void SetCustomKey(string key, string value)
        {
            Debug.Log("Crashlytics: " + key + " = " + value);
        }

        public static void Log(string message)
        {
            Debug.Log("Crashlytics: " + message);
        }
    }
}

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
    }
}

namespace Firebase.DynamicLinks
{
    public static class DynamicLinks
    {
    }
}
