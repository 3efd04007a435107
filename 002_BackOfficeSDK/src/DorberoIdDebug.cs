/*
 * Holds the one logger the SDK writes to; with none set, every call does nothing.
 */
namespace BackOfficeSDK
{
    internal static class DorberoIdDebug
    {
        #region ---------- Static Fields ----------

        internal static ILogger currentLogger;

        #endregion

        #region --------- Public Methods ----------

        internal static bool IsEnabled()
        {
            // Lets callers skip building costly messages when nothing would be logged.
            return currentLogger != null;
        }

        internal static void LogDebug(string message)
        {
            if (currentLogger != null)
            {
                currentLogger.LogDebug(message);
            }
        }

        internal static void LogError(string message)
        {
            if (currentLogger != null)
            {
                currentLogger.LogError(message);
            }
        }

        #endregion
    }
}
