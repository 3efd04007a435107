/*
 * A promise that starts Google Play Games sign-in as soon as it is constructed and resolves with a
 * GoogleSignInResponse. Success carries the server auth code, a network error gets its own
 * response, and every other status resolves as a generic error.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace BackOfficeSDK
{
    class GooglePlayLoginRequest : Promise<GoogleSignInResponse>
    {
        public GooglePlayLoginRequest()
        {
            // A user who is already signed in is signed out first, so the authentication below
            // starts fresh; both branches then call Auth.
            if (PlayGamesPlatform.Instance.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.SignOut();
                Auth();
            }
            else
            {
                Auth();
            }
        }

        private void Auth()
        {
            // The platform is configured, activated and asked for email and a server auth code on
            // every request, not just the first.
            var config = new PlayGamesClientConfiguration.Builder().RequestEmail().RequestServerAuthCode(false).Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();
            // CanPromptAlways allows the sign-in UI to be shown to the user instead of only trying
            // a silent sign-in.
            PlayGamesPlatform.Instance.Authenticate(SignInInteractivity.CanPromptAlways, (status) =>
            {
                Log(status);
                if (status == SignInStatus.Success)
                {
                    var serverAuthCode = PlayGamesPlatform.Instance.GetServerAuthCode();
                    Resolve(GoogleSignInResponse.CreateSuccessfulResponse(serverAuthCode));
                }
                else if (status == SignInStatus.NetworkError)
                {
                    Resolve(GoogleSignInResponse.CreateNetworkErrorResponse());
                }
                else
                {
                    Resolve(GoogleSignInResponse.CreateErrorResponse());
                }
            });
        }
        
        /// <summary>
        /// Logs only when DorberoIdDebug is enabled. On success it records whether an auth code
        /// came back, as true or false, together with the user id, but not the code itself.
        /// </summary>
        private void Log(SignInStatus status)
        {
            if(DorberoIdDebug.IsEnabled())
            {
                string message = string.Format("Google Play Games authention result: {0} authenticated: {1}", status, PlayGamesPlatform.Instance.localUser.authenticated);
                DorberoIdDebug.LogDebug(message);
                if (status == SignInStatus.Success)
                {
                    message = string.Format("Google Play Games Auth Code received: {0} Id: {1} ",
                        !string.IsNullOrEmpty(PlayGamesPlatform.Instance.GetServerAuthCode()), 
                        PlayGamesPlatform.Instance.localUser.id);
                    DorberoIdDebug.LogDebug(message);
                }
            }
        }
    }
}
