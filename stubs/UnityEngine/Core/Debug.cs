// Stand-in for the Unity engine's Debug: log lines to standard output, also raised to
// Application.logMessageReceived as the engine does. Drawing calls draw nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always true in this stub, unlike Unity, which gives false in a player built without the
        /// development option.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        private static void Write(LogType type, object message, string stackTrace = "")
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type + ": ";
            Console.Out.WriteLine(prefix + text);
            Application.RaiseLog(text, stackTrace, type);
        }

        public static void Log(object message) { Write(LogType.Log, message); }

        public static void Log(object message, Object context) { Write(LogType.Log, message); }

        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }

        public static void LogFormat(Object context, string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }

        public static void LogWarning(object message) { Write(LogType.Warning, message); }

        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }

        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }

        public static void LogWarningFormat(Object context, string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }

        public static void LogError(object message) { Write(LogType.Error, message); }

        public static void LogError(object message, Object context) { Write(LogType.Error, message); }

        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }

        public static void LogErrorFormat(Object context, string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }

        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? ""); }

        public static void LogException(Exception exception, Object context) { LogException(exception); }

        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }

        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }

        public static void DrawLine(Vector3 start, Vector3 end) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }
}
