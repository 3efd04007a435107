/*
 * Hooks a static, once-cached callback into Unity's log message event on Awake.
 */
using UnityEngine;

public class IOSLogs : MonoSingleton<IOSLogs>
{
	private static Application.LogCallback crm;

	private void Awake()
	{
		if (crm == null)
		{
			crm = LogToiOS;
		}

		Application.logMessageReceived += crm;
	}

	public static void LogToiOS(string logString, string stackTrace, LogType type)
	{
	}
}
