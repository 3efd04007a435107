/*
 * Adapts the Apple sign-in service to ILoginServiceController under the service type "appleid".
 * GetLinkToken narrows the sign-in result to a promise of just its token string. Auth, LinkService
 * and UnlinkService build Apple server requests from that token or an id and return them for the
 * caller to send.
 */
namespace BackOfficeSDK
{
    internal class AppleLoginServiceController: ILoginServiceController
    {
        private readonly OverlayController _overlay;
        private readonly IAppleSignInService _appleSignInService;

        public AppleLoginServiceController(OverlayController overlay, IAppleSignInService appleSignInService)
        {
            _overlay = overlay;
            _appleSignInService = appleSignInService;
        }

        public string GetServiceType()
        {
            // This string is the key OverlayController matches in GetLoginServiceControllerByType,
            // and it is also the type passed to UnlinkService.
            return "appleid";
        }

        IPromise<string> ILoginServiceController.GetLinkToken()
        {
            Promise<string> tokenPromise = new Promise<string>();
            IPromise<AppleSignInResponse> appleSignInPromise = _appleSignInService.Login();
            appleSignInPromise.Done(response =>
            {
                // The token is forwarded as it is. AuthController treats a null token as no
                // sign-in and only ends its loading.
                tokenPromise.Resolve(response.token);
            });
            return tokenPromise;
        }

        IServerRequest<ServiceAuthResponseData> ILoginServiceController.Auth(string linkToken)
        {
            return _overlay.elrerioIdService.Server.AppleAuth(linkToken);
        }

        IServerRequest<UserServiceData> ILoginServiceController.LinkService(string linkToken)
        {
            return _overlay.elrerioIdService.Server.LinkApple(linkToken);
        }

        IServerRequest<object> ILoginServiceController.UnlinkService(string id)
        {
            return _overlay.elrerioIdService.Server.UnlinkService(id, GetServiceType());
        }

        /// <summary>
        /// Left empty, so signing out of linked services does nothing for Apple.
        /// </summary>
        void ILoginServiceController.SignOut()
        {
        }
    }
}
