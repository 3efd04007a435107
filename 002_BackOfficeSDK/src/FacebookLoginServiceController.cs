/*
 * Adapts the Facebook token flow to ILoginServiceController under the type "facebook". The token
 * comes from a FacebookTokenRequestController built by the overlay, which adds retry and cancel
 * handling, and is passed on as a plain string. Auth, LinkService and UnlinkService return
 * Facebook server requests for the caller to send.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    internal class FacebookLoginServiceController: ILoginServiceController
    {
        private readonly OverlayController _overlay;

        public FacebookLoginServiceController(OverlayController overlay)
        {
            _overlay = overlay;
        }

        public string GetServiceType()
        {
            return "facebook";
        }

        IPromise<string> ILoginServiceController.GetLinkToken()
        {
            Promise<string> tokenPromise = new Promise<string>();
            // The request is already sent when this returns, because
            // FacebookTokenRequestController sends in its constructor.
            IPromise<FacebookTokenResponse> facebookTokenPromise = _overlay.CreateFacebookTokenRequestController();
            facebookTokenPromise.Done(response =>
            {
                // This also runs after a cancel or a declined retry, and the token is forwarded
                // unchanged, so AuthController stops only when it is null.
                tokenPromise.Resolve(response.token);
            });
            return tokenPromise;
        }

        IServerRequest<ServiceAuthResponseData> ILoginServiceController.Auth(string linkToken)
        {
            return _overlay.elrerioIdService.Server.FacebookAuth(linkToken);
        }

        IServerRequest<UserServiceData> ILoginServiceController.LinkService(string linkToken)
        {
            return _overlay.elrerioIdService.Server.LinkFacebook(linkToken);
        }

        IServerRequest<object> ILoginServiceController.UnlinkService(string id)
        {
            return _overlay.elrerioIdService.Server.UnlinkService(id, GetServiceType());
        }

        void ILoginServiceController.SignOut()
        {
            // Signing out only notifies the overlay listener, and no Facebook request is made
            // here.
            _overlay.OnFacebookUnlinked();
        }
    }
}
