/*
 * Implements the BackOfficeSDK logger by writing debug and error messages to the Unity console
 * with a fixed prefix.
 */
using BackOfficeSDK;
using UnityEngine;

public class DorberoIdLogger : BackOfficeSDK.ILogger
{
    void BackOfficeSDK.ILogger.LogDebug(string message)
    {
        Debug.LogFormat("[DORBERO ID] {0}", message);
    }

    void BackOfficeSDK.ILogger.LogError(string message)
    {
        Debug.LogErrorFormat("[DORBERO ID] {0}", message);
    }
}
