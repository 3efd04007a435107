/*
 * Connects the player to Google Play Games and keeps a PlayerPrefs flag recording whether a
 * connection was made. Automatic sign-in is tried only when that flag holds true. A successful
 * sign-in stores true, auto-completes achievements and notifies the active windows. An exception
 * during setup stores false. Disconnect signs out, stores false and notifies the windows the same
 * way.
 */
using System;
using BestHTTP.SimpleJSON;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class GplayServices
{
    private const string CONNECTED_TO_GP_SAVE_KEY = "IsConnectedToGp";

    /// <summary>
    /// Reads the authentication state of the active social platform's local user. After Activate,
    /// that platform is Play Games.
    /// </summary>
    private static bool Connected => Social.Active.localUser.authenticated;
    
    static Action<bool> authenticationCallback;
	public static void InitAndConnect(bool isManually = false, Action callBack = null)
	{
	    if (Connected)
	        return;

	    var connected = false;
	    // A missing key gives an empty string, which fails to parse and leaves connected false. On
	    // a first launch, then, only a manual call connects.
	    var connectedRaw = PlayerPrefs.GetString(CONNECTED_TO_GP_SAVE_KEY);
	    bool.TryParse(connectedRaw, out connected);

	    if (!connected && !isManually)
	        return;
	    
        try
        {
            PlayGamesClientConfiguration platformconfig = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(platformconfig);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();

            // Authentication finishes asynchronously. A failed result stores nothing; only an
            // exception thrown during setup marks the player as disconnected.
            PlayGamesPlatform.Instance.localUser.Authenticate((success) => {
                if (success)
                {
                    OnPlayerConnected();
                }
            });
        }
        catch(Exception e)
        {
            Debug.LogException(e);
            OnPlayerDisconnected();
        }
	    // The callback runs right after authentication starts, not after it finishes, so it cannot
	    // count on the player being signed in.
	    if (callBack != null)
	        callBack();
	}

	private static void OnPlayerDisconnected()
    {
        Debug.Log("connection to gps failed");
        PlayerPrefs.SetString(CONNECTED_TO_GP_SAVE_KEY, "false");
    }

    private static void OnPlayerConnected()
    {
        Debug.Log("connection to gps succes");
        PlayerPrefs.SetString(CONNECTED_TO_GP_SAVE_KEY, "true");

        SocialServices.AutoCompleteAchievements();

        UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs
        {
            eventType = UIEventType.SocialServicesUpdated
        });
    }

    public static void Disconnect()
    {   
        PlayGamesPlatform.Instance.SignOut();
        PlayerPrefs.SetString(CONNECTED_TO_GP_SAVE_KEY, "false");

        UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs
        {
            eventType = UIEventType.SocialServicesUpdated
        });
    }
}
