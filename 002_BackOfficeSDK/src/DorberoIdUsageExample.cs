using BackOfficeSDK;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Example of a Dorbero ID usage.
///
/// If your application uses the Facebook login, you need to convert the token to the Dorbero ID.
/// You will find this in the callback OnFacebookLoginRequired in the method IDorberoIdOverlayListener.
/// You need to call the method to send the token to Dorbero ID.
/// SendToken(token)
/// SendCancelled() cancels the login operation and show the overlay screen.
/// SendError()
/// </summary>
public class DorberoIdUsageExample : IDorberoIdInitializationListener, IDorberoIdOverlayListener, BackOfficeSDK.ILogger
{
    public void Init()
    {
        DorberoId.SetLogger(this);
        if (Application.isEditor || BackOffice.IsInitialized)
        {
            DorberoId.Init(this);
        }
        else
        {
            BackOffice.InitSDK();
            BackOffice.Initialize += (success => {
                DorberoId.Init(this);
            });
        }
    }

    public bool IsInitialized()
    {
        return DorberoId.IsInitialized;
    }

    public Account GetAccount()
    {
        return DorberoId.CurrentAccount;
    }

    // Open the overlay screen.
    public void ShowOverlay()
    {
        UpdateOverlayLanguage();
        DorberoId.Show(this);
    }

    #region ID Initialization Listener

    void IDorberoIdInitializationListener.OnInitialized(Account account)
    {
    }

    void IDorberoIdInitializationListener.OnInitializationFailed(Account account, string reason)
    {
    }

    #endregion

    #region ID Overlay Listener

    void IDorberoIdOverlayListener.OnOverlayClosed(Account account)
    {
    }

    void IDorberoIdOverlayListener.OnOverlayError(string reason)
    {
    }

    /// <summary>
    /// After calling the login method of the Facebook SDK,
    /// you must send the token to Dorbero ID by calling SendToken callback.
    /// </summary>
    void IDorberoIdOverlayListener.OnFacebookLoginRequired(IFacebookTokenCallback facebookTokenCallback)
    {
        if (FB.IsLoggedIn)
        {
            FB.LogOut();
        }

        if (FB.IsInitialized)
        {
            LoginToFacebook(facebookTokenCallback);
        }
        else
        {
            FB.Init(() => {
                LoginToFacebook(facebookTokenCallback);
            });
        }

    }

    void IDorberoIdOverlayListener.OnFacebookUnlinked()
    {
    }

    void IDorberoIdOverlayListener.OnGooglePlayGamesUnlinked()
    {
    }

    #endregion

    #region Logger

    void BackOfficeSDK.ILogger.LogDebug(string message)
    {
        Debug.LogFormat("[DORBERO ID] {0}", message);
    }

    void BackOfficeSDK.ILogger.LogError(string message)
    {
        Debug.LogErrorFormat("[DORBERO ID] {0}", message);
    }

    #endregion

    // Set the current language at time to open the overlay screen.
    private void UpdateOverlayLanguage()
    {
        string languageCode = "en";
        if (!DorberoId.SetLanguage(languageCode))
        {
        }
    }

    private void LoginToFacebook(IFacebookTokenCallback facebookTokenCallback)
    {
        var permissions = new System.Collections.Generic.List<string>
        {
            "public_profile", "email", "user_friends"
        };

        FB.LogInWithReadPermissions(permissions, result => {
            FbAuthCallback(result, facebookTokenCallback);
        });
    }

    private void FbAuthCallback(ILoginResult result, IFacebookTokenCallback facebookTokenCallback)
    {
        if (FB.IsLoggedIn)
        {
            facebookTokenCallback.SendToken(AccessToken.CurrentAccessToken.TokenString);
        }
        else if (result.Cancelled)
        {
            facebookTokenCallback.SendCancelled();
        }
        else
        {
            facebookTokenCallback.SendError();
        }
    }
}
