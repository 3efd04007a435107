/*
 * Lazily created handler on its own persistent GameObject that frees memory and records a
 * memory-warning event.
 */
using UnityEngine;
using System;

public class MemoryWarningHandler : MonoBehaviour
{
    private static MemoryWarningHandler _instance;
    public static MemoryWarningHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject handler;
                handler = new GameObject("MemoryWarningHandler");
                DontDestroyOnLoad(handler);
                _instance = handler.AddComponent<MemoryWarningHandler>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The message text is not used. Frees memory through a garbage collection and an asset unload,
    /// then tracks the event only if an analytics controller already exists.
    /// </summary>
    public void ReceiveMemoryWarning(string msg)
    {
        if (ResourceManager.GetGeneralSettings().DebugMode)
        {
            Debug.Log("ReceiveMemoryMarning !!!");
        }

        GC.Collect();
        Resources.UnloadUnusedAssets();

        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TrackMemoryWarningReceived();
        }
    }
}
