// Stand-in for the Firebase SDK's remote config (Firebase.RemoteConfig) and its main-thread task
// continuation (Firebase.Extensions). There is no config server: a fetch completes at once with nothing
// new, and every value is the default that the game set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

namespace Firebase.RemoteConfig
{
    public static class FirebaseRemoteConfig
    {
        private static readonly Dictionary<string, object> Defaults = new Dictionary<string, object>();

        public static void SetDefaults(IDictionary<string, object> defaults)
        {
            foreach (var pair in defaults) Defaults[pair.Key] = pair.Value;
        }

        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            return Task.CompletedTask;
        }

        public static bool ActivateFetched()
        {
            return false;
        }

        public static ConfigValue GetValue(string key)
        {
            object value;
            Defaults.TryGetValue(key, out value);
            return new ConfigValue(value);
        }
    }

    public struct ConfigValue
    {
        private readonly object _value;

        internal ConfigValue(object value)
        {
            _value = value;
        }

        public bool BooleanValue
        {
            get
            {
                if (_value is bool) return (bool)_value;
                bool parsed;
                return _value != null && bool.TryParse(Convert.ToString(_value, CultureInfo.InvariantCulture), out parsed) && parsed;
            }
        }

        public long LongValue
        {
            get
            {
                long parsed;
                return _value != null && long.TryParse(Convert.ToString(_value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed) ? parsed : 0L;
            }
        }
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        // Runs the continuation during the frame after the task ends, on the main thread.
        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation)
        {
            var done = new TaskCompletionSource<bool>();
            task.ContinueWith(t => MainThread.Post(() =>
            {
                try
                {
                    continuation(t);
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done.SetException(e);
                }
            }), TaskContinuationOptions.ExecuteSynchronously);
            return done.Task;
        }
    }
}
