/*
 * Adapts Google Play Games login to ILoginServiceController under "googleplay". GetLinkToken runs
 * a GooglePlayLoginRequestController and forwards just the token. The server methods build the
 * Google Play auth, link and unlink requests. SignOut is the one step with side effects: it logs
 * out of the Play service and tells the overlay listener.
 */
using UnityEngine;

namespace BackOfficeSDK
{
    internal class GooglePlayLoginServiceController: ILoginServiceController
    {
        private readonly OverlayController _overlay;
        private readonly IGooglePlayLoginService _googlePlayLoginService;

        public GooglePlayLoginServiceController(
            OverlayController overlay, IGooglePlayLoginService googlePlayLoginService)
        {
            _overlay = overlay;
            _googlePlayLoginService = googlePlayLoginService;
        }

        public string GetServiceType()
        {
            return "googleplay";
        }

        IPromise<string> ILoginServiceController.GetLinkToken()
        {
            GooglePlayLoginRequestController request = new GooglePlayLoginRequestController(_overlay.CurrentWindowManager, _googlePlayLoginService);
            Promise<string> tokenPromise = new Promise<string>();
            request.Done(response =>
            {
                // The token is forwarded even when null after a declined retry, in which case
                // AuthController only ends its loading.
                tokenPromise.Resolve(response.token);
            });
            return tokenPromise;
        }

        IServerRequest<ServiceAuthResponseData> ILoginServiceController.Auth(string linkToken)
        {
            return _overlay.elrerioIdService.Server.GooglePlayAuth(linkToken);
        }

        IServerRequest<UserServiceData> ILoginServiceController.LinkService(string linkToken)
        {
            return _overlay.elrerioIdService.Server.LinkGooglePlay(linkToken);
        }

        IServerRequest<object> ILoginServiceController.UnlinkService(string id)
        {
            return _overlay.elrerioIdService.Server.UnlinkService(id, GetServiceType());
        }

        void ILoginServiceController.SignOut()
        {
            // OverlayController calls this only for an account that has a googleplay service
            // linked. It signs out of the Play service and then notifies the listener.
            _googlePlayLoginService.SignOut();
            _overlay.OnGooglePlayGamesUnlinked();
        }
    }
}
