/*
 * The window state that an AuthController signs in for: told when a service sign-in starts and
 * ends, when it gave an account, and when the service is linked to no account yet.
 */
namespace BackOfficeSDK
{
    internal interface IAuthControllerListener
    {
        void StartAuthLoading();

        void FinishAuthLoading();

        void AuthSuccess(UserResponseData userResponseData);

        void ServiceNotLinked(AuthLinkToken linkToken);
    }
}
