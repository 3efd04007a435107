/*
 * Debug screen that stores the device identifier and initialises the Facebook SDK on start. It
 * draws two buttons: one updates services data on a new UserAccountData, and the other logs in
 * with Facebook and logs the result.
 */
using System;
using UnityEngine;

public class TestNewServer : MonoBehaviour
{
    public string deviceId;
    
    private void Start()
    {
        deviceId = SystemInfo.deviceUniqueIdentifier;
        MonoSingleton<SocialController>.Instance.FriendsPlatform.InitFbSdk(() => { });
    }

    private void OnGUI()
    {
        if (GUILayout.Button("Start game"))
        {
            new UserAccountData().UpdateServicesData();
        }
        if (GUILayout.Button("Start with FB"))
        {
            // Removing the handler before adding it keeps repeated clicks from subscribing
            // OnFBLogin more than once.
            MonoSingleton<SocialController>.Instance.FriendsPlatform.OnFbLogin -= OnFBLogin;
            MonoSingleton<SocialController>.Instance.FriendsPlatform.OnFbLogin += OnFBLogin;
            MonoSingleton<SocialController>.Instance.FriendsPlatform.LoginToFbWithInternetChecking(FacebookSocialPlatform.FbLoginRewardedType.None);
        }
    }

    private void OnFBLogin(bool succes)
    {
        Debug.Log("OnFBLogin: " + succes);
    }

    private void OnDestroy()
    {
        // Unsubscribes so the platform keeps no handler for a destroyed object.
        MonoSingleton<SocialController>.Instance.FriendsPlatform.OnFbLogin -= OnFBLogin;
    }

    private void OnLogin(string resp, string error)
    {
        if (!String.IsNullOrEmpty(error))
        {
            Debug.LogError("OnLoginError: " + error);
            return;
        }

        Debug.Log("OnLoginResponse: " + resp);
    }
}
