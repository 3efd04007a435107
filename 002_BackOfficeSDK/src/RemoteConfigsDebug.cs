/*
 * Passes messages to the logger set through SetLogger and drops them when none is set; IsEnabled
 * lets callers skip building messages.
 */
namespace BackOfficeSDK
{
	internal class RemoteConfigsDebug
	{
		internal static ILogger currentLogger;

		internal static bool IsEnabled()
		{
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
	}
}
