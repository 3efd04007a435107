/*
 * Wraps Firebase Remote Config as a singleton. Init sets defaults and starts a fetch with zero
 * cache expiry. When the fetch succeeds, it continues on the main thread, marks new config as
 * fetched, and copies the spend-prediction value into local saves. Apply later activates the
 * fetched values once per fetch. GetBool and GetInt read the active values by key.
 */
using System;
using Firebase.Extensions;
using Firebase.RemoteConfig;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class RemoteConfig : MonoSingleton<RemoteConfig>
{
    public const string SPEND_PREDICTION = "SpendPrediction";
    
    private bool _isNewConfigFetched;
    private bool _spendPrediction = true;
    
    /// <summary>
    /// Defaults are set before fetching, so reads return them until fetched values are activated.
    /// </summary>
    protected override void Init()
    {
        SetDefault();
        FetchDataAsync();
    }

    public void Apply()
    {
        // Activates only when a fetch has finished since the last Apply, so repeated calls do
        // nothing.
        if (_isNewConfigFetched)
        {
            FirebaseRemoteConfig.ActivateFetched();
            _isNewConfigFetched = false;

            SendAnalytics();
        }
    }
    
    public bool GetBool(string key)
    {
        return FirebaseRemoteConfig.GetValue(key).BooleanValue;
    }
    
    /// <summary>
    /// Writes an explicit spend-prediction value into the field and into local saves, replacing the
    /// stored flag.
    /// </summary>
    public void SetTestPredictionValue(bool value)
    {
        _spendPrediction = value;
        GlobalStorageController.Instance.LocalStorage.GetLocalSaves().spendPrediction = _spendPrediction;
    }

    private void SetDefault()
    {
        Dictionary<string, object> defaults = new Dictionary<string, object>();
        // Spend prediction defaults to off, and GracePeriod defaults to 14.
        defaults.Add(SPEND_PREDICTION, false);
        defaults.Add("GracePeriod", 14);
        
        FirebaseRemoteConfig.SetDefaults(defaults);
    }

    private void FetchDataAsync()
    {
        Task fetchTask =
            FirebaseRemoteConfig.FetchAsync(TimeSpan.Zero);
        fetchTask.ContinueWithOnMainThread(FetchComplete);
    }
    private void FetchComplete(Task task)
    {
        // Only a successful fetch marks new config as available. Faulted and cancelled fetches are
        // logged.
        if (task.IsCompleted && !task.IsFaulted && !task.IsCanceled)
        {
            _isNewConfigFetched = true;
            
            // This is read before ActivateFetched, so it returns the active value (the default or
            // an earlier activation), not the value just fetched.
            var spendPredictionApply = GetBool(SPEND_PREDICTION);
            GlobalStorageController.Instance.LocalStorage.GetLocalSaves().spendPrediction = spendPredictionApply;
            
            var gracePeriod = GetInt("GracePeriod");
            Debug.LogError("Apply spend prediction value:" + spendPredictionApply);
        }
        else
        {
            Debug.LogErrorFormat("Task is faulted: {0}", task.IsFaulted);
        }
    }

    public void SendAnalytics()
    {
        var applySpendPrediction = GetBool(SPEND_PREDICTION);
    }

    public int GetInt(string key)
    {
        // The 64-bit value is cast to int, so values outside the int range wrap under the
        // unchecked cast.
        int result = (int)FirebaseRemoteConfig.GetValue(key).LongValue;
        if (ResourceManager.GetGeneralSettings().DebugMode)
        {
            print("GetInt remote config parameter " + key + " :" + result);
        }
        return result;
    }
}
