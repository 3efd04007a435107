/*
 * Google sign-in: its auth code, or cancelled, failed or no network.
 */
namespace BackOfficeSDK
{
    internal interface IGoogleSignInService
    {
        GoogleSignInPromise Login();
    }
}
