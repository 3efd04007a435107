/*
 * Persistent singleton that turns push notifications on or off in the DevToDev push manager. When
 * pushes are enabled, it wires the push and token callbacks. Each received push is logged and
 * copied into a list, which others read with ReadPNData and empty with ClearPNData. Its reward
 * token and token events go on to the event handler. Because IsPushesConfigurable returns false,
 * IsPushesEnabled is always true and IsConfigurationRequired is always false.
 */
using DevToDev;
using System;
using System.Linq;
using System.Collections.Generic;
using Firebase.Messaging;
using UnityEngine;
using Debug = UnityEngine.Debug;

using Object = UnityEngine.Object;

public class RemoteNotifications : MonoSingleton<RemoteNotifications> {
    public enum PushNotificationsAvailability
    {
        Unknown = 0,
        Enabled = 1,
        Disabled = 2
    }

    public const string KEY_PUSHES_ENABLED = "FYPushesEnabled";
    public const string FCM_SENDER_ID = "YOUR_FCM_SENDER_ID";

    private IRemoteNotificationsEventHandler _eventHandler;
    /// <summary>
    /// Copies of received push payloads, kept until ClearPNData is called.
    /// </summary>
    private List<IDictionary<string, string>> _list = new List<IDictionary<string, string>>();

    private void Start() {
        // Kept across scene loads, so the push callbacks and stored payloads outlive scene
        // changes.
        DontDestroyOnLoad(gameObject);
        InitPushes(IsPushesEnabled());
    }

    public void InitPushes(bool isPushesEnabled) {
        // The handler and callbacks are only set when enabling. A later call with false changes
        // just the enabled flag and leaves any earlier callbacks and handler in place.
        if (isPushesEnabled) {
            _eventHandler = new GSRemoteNotificationsEventHandler();
            
            DevToDev.PushManager.FirebaseSenderId  = FCM_SENDER_ID;
            DevToDev.PushManager.PushReceived      = PushReceived;
            DevToDev.PushManager.PushOpened        = PushOpened;
            DevToDev.PushManager.PushTokenFailed   = OnPushTokenFailed;
            DevToDev.PushManager.PushTokenReceived = OnPushTokenReceived;
        }
        Debug.Log("RemoteNotifications::Start isPushesEnabled = " + isPushesEnabled);
        DevToDev.PushManager.PushNotificationsEnabled = isPushesEnabled;
    }
    
    public IEnumerable<IDictionary<string, string>> ReadPNData() {
        return _list;
    }
    
    public void ClearPNData() {
        _list.Clear();
    }
    
    public void TestPushReceived(IDictionary<string, string> pushAdditionalData) {
        PushReceived(pushAdditionalData);
    } 

    public bool IsPushesConfigurable()
    {
        return false;
    }

    public bool IsPushesEnabled()
    {
        // With configuration off, this is true at once. Otherwise a stored value above zero is
        // needed.
        return !IsPushesConfigurable() || PlayerPrefs.HasKey(KEY_PUSHES_ENABLED) && PlayerPrefs.GetInt(KEY_PUSHES_ENABLED) > 0;
    }

    public bool IsConfigurationRequired()
    {
        return IsPushesConfigurable() && !PlayerPrefs.HasKey(KEY_PUSHES_ENABLED);
    }

    public void SetPushesEnabled(bool value)
    {
        // Stores +1 or -1 rather than deleting the key, so HasKey can tell a player who declined
        // from one never asked.
        PlayerPrefs.SetInt(KEY_PUSHES_ENABLED, value ? +1 : -1);
        InitPushes(value);
    }

    public PushNotificationsAvailability GetPushesAvailability()
    {
        return PushNotificationsAvailability.Unknown;
    }

    public void OnPushesPopupCallback(PopupCallbackParameters obj)
    {
        // Only an Accepted callback enables pushes; any other callback type disables them.
        SetPushesEnabled(obj.CallbackType == PopupCallbackType.Accepted);

        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TrackPNPopup(obj.CallbackType == PopupCallbackType.Accepted);
        }
    }

    void PushReceived(IDictionary<string, string> pushAdditionalData)
    {
        Debug.Log("RemoteNotifications::PushReceived");
        Debug.Log("data:");
        foreach (var kvp in pushAdditionalData) {
            Debug.Log("  " + kvp.Key + ": " + kvp.Value);
        }

        // ToDictionary makes a new dictionary, so the stored entry does not depend on the SDK's
        // own dictionary object.
        _list.Add(pushAdditionalData.ToDictionary(x => x.Key, x => x.Value));

        {
            string rewardToken = null;
            if (pushAdditionalData.ContainsKey("reward_token")) {
                rewardToken = pushAdditionalData["reward_token"];
            }
            // The handler is null until pushes have been enabled once in this session, and then
            // the push is only logged and stored.
            if (_eventHandler != null)
            {
                _eventHandler.OnPNReceived(rewardToken);
            }
        }
    }

    void PushOpened(PushMessage pushMessage, ActionButton actionButton)
    {
        Debug.Log("RemoteNotifications::PushOpened");
    }

    void OnPushTokenFailed(string error)
    {
        Debug.Log("RemoteNotifications::OnPushTokenFailed " + error);
        
        if (_eventHandler != null)
        {
            _eventHandler.OnPNTokenError(error);
        }
    }
    
    void OnPushTokenReceived(string pushToken)
    {
        Debug.Log("RemoteNotifications::OnPushTokenReceived " + pushToken);
        if (_eventHandler != null) {
            _eventHandler.OnPNTokenReceived(pushToken);
        }
    }
}
