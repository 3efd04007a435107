/*
 * Exposes Google Play Games login as a fresh GooglePlayLoginRequest per call, and signs out only
 * while a user is authenticated.
 */
using GooglePlayGames;

namespace BackOfficeSDK
{
    public class GooglePlayLoginService : IGooglePlayLoginService
    {
        IPromise<GoogleSignInResponse> IGooglePlayLoginService.Login()
        {
            return new GooglePlayLoginRequest();
        }

        void IGooglePlayLoginService.SignOut()
        {
            if (PlayGamesPlatform.Instance.localUser.authenticated) {
                PlayGamesPlatform.Instance.SignOut();
            }
        }
    }
}
