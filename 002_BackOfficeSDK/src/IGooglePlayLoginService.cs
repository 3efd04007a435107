/*
 * Google Play Games sign-in: its server auth code, and signing out.
 */
namespace BackOfficeSDK
{
    internal interface IGooglePlayLoginService
    {
        IPromise<GoogleSignInResponse> Login();

        void SignOut();
    }
}
