/*
 * The game's side of Dorbero ID. Init, at the game's start, starts the back office with Dorbero ID
 * (logging through DorberoIdLogger) and the remote configs, whose fetch applies a new A/B group at
 * once. ShowOverlay opens the overlay in the game's language; its events tell when it closed (with
 * the account it left) or failed. When the player picks Facebook in the overlay, it logs in with the
 * Facebook SDK afresh and hands the token (or the cancel or failure) on.
 */
using System;
using System.Collections.Generic;
using BackOfficeSDK;
using Facebook.Unity;

public class DorberoIdOverlayManager : IDorberoIdOverlayListener
{
    public event Action<Account> OnOverlayClosedEvent;
    public event Action<string> OnOverlayErrorEvent;

    public static void Init()
    {
        DorberoId.SetLogger(new DorberoIdLogger());
        RemoteConfigs.Init();
        RemoteConfigs.FetchCompleted += response =>
        {
            if (response.newAbConfig != null)
            {
                RemoteConfigs.ApplyAb();
            }
        };
        RemoteConfigs.FetchConfigs(new ConfigFilters());

        if (BackOffice.IsInitialized)
        {
            DorberoId.Init(null);
        }
        else
        {
            BackOffice.InitSDK();
            BackOffice.Initialize += success => DorberoId.Init(null);
        }
    }

    public void ShowOverlay()
    {
        DorberoId.SetLanguage(Language.CurrentLanguage().ToString());
        DorberoId.Show(this);
    }

    void IDorberoIdOverlayListener.OnOverlayClosed(Account account)
    {
        OnOverlayClosedEvent?.Invoke(account);
    }

    void IDorberoIdOverlayListener.OnOverlayError(string reason)
    {
        OnOverlayErrorEvent?.Invoke(reason);
    }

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
            FB.Init(() => LoginToFacebook(facebookTokenCallback));
        }
    }

    void IDorberoIdOverlayListener.OnFacebookUnlinked()
    {
    }

    void IDorberoIdOverlayListener.OnGooglePlayGamesUnlinked()
    {
    }

    private void LoginToFacebook(IFacebookTokenCallback facebookTokenCallback)
    {
        var permissions = new List<string> { "public_profile", "email", "user_friends" };
        FB.LogInWithReadPermissions(permissions, result =>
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
        });
    }
}
