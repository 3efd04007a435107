/*
 * Sign in with Apple: its authorization code.
 */
namespace BackOfficeSDK
{
    internal interface IAppleSignInService
    {
        IPromise<AppleSignInResponse> Login();
    }
}
