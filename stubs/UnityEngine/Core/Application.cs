// Stand-in for the Unity engine's Application. The player runs as an Android device would report itself
// (not the editor), or as an iPhone with GAME_PLATFORM=ios; persistentDataPath is a folder that the
// GAME_DATA_DIR setting can point elsewhere. OpenURL only logs the address; internetReachability answers
// as GAME_OFFLINE says.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static event LogCallback logMessageReceivedThreaded;

        public static event Action quitting;

        public static event Action<bool> focusChanged;

        // A new start (EngineHost.Reset): the log handlers of the old run's objects go with them, as with a new process.
        internal static void ForgetObjectLogHandlers()
        {
            if (logMessageReceived == null) return;
            foreach (LogCallback h in logMessageReceived.GetInvocationList())
                if (h.Target is Object) logMessageReceived -= h;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            var h = logMessageReceived;
            if (h != null) h(condition, stackTrace, type);
            var t = logMessageReceivedThreaded;
            if (t != null) t(condition, stackTrace, type);
        }

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Match3Game");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string dir = Path.Combine(persistentDataPath, "cache");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string dataPath { get { return Resources.Root ?? persistentDataPath; } }

        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static RuntimePlatform platform
        {
            get { return Environment.GetEnvironmentVariable("GAME_PLATFORM") == "ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android; }
        }

        public static bool isEditor { get { return false; } }

        public static bool isMobilePlatform { get { return true; } }

        public static bool isPlaying { get { return true; } }

        /// <summary>
        /// Fixed at true, and focusChanged is never raised in this stub, unlike Unity, where both
        /// follow the player's focus.
        /// </summary>
        public static bool isFocused { get { return true; } }

        public static bool runInBackground { get; set; }

        public static int targetFrameRate { get; set; } = 30;

        public static string version { get { return "1.0.0"; } }

        public static string unityVersion { get { return "2019.4.0f1"; } }

        public static string identifier { get { return "com.example.match3"; } }

        public static string productName { get { return "Match3"; } }

        public static string companyName { get { return "Example"; } }

        /// <summary>
        /// Always English here; Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        public static NetworkReachability internetReachability
        {
            get
            {
                return Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1"
                    ? NetworkReachability.NotReachable
                    : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        /// <summary>
        /// Unity raises wantsToQuit first and quits only if no handler returns false, then ends the
        /// player. Here quitting is raised at once and only QuitRequested is set.
        /// </summary>
        public static void Quit()
        {
            var q = quitting;
            if (q != null) q();
            QuitRequested = true;
        }

        /// <summary>
        /// The exit code is ignored here; Unity's player uses it as the process's exit code where
        /// the platform has one.
        /// </summary>
        public static void Quit(int exitCode) { Quit(); }

        // Set when the game asks to quit; the player stops.
        public static bool QuitRequested { get; internal set; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = 18
    }
}
