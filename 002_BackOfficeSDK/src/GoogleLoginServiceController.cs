/*
 * Adapts Google Sign-In to ILoginServiceController under "google". GetLinkToken runs a
 * GoogleSignInRequestController, which adds the retry window and the canvas cancel button, and
 * forwards only the response token. The server methods build Google auth, link and unlink requests
 * for the caller to send.
 */
using UnityEngine;

namespace BackOfficeSDK
{
    internal class GoogleLoginServiceController : ILoginServiceController
    {
        private readonly OverlayController _overlay;
        private readonly IGoogleSignInService _googleSignInService;

        public GoogleLoginServiceController(OverlayController overlay, IGoogleSignInService googleSignInService)
        {
            _overlay = overlay;
            _googleSignInService = googleSignInService;
        }

        public string GetServiceType()
        {
            return "google";
        }

        IPromise<string> ILoginServiceController.GetLinkToken()
        {
            // Building the controller starts sign-in at once, and the outer promise narrows its
            // response to the token string.
            GoogleSignInRequestController request = new GoogleSignInRequestController(_overlay.CurrentWindowManager, _googleSignInService);
            Promise<string> tokenPromise = new Promise<string>();
            request.Done(response =>
            {
                // A cancelled or failed sign-in is forwarded the same way, and AuthController
                // reacts only to whether the token is null.
                tokenPromise.Resolve(response.token);
            });
            return tokenPromise;
        }

        IServerRequest<ServiceAuthResponseData> ILoginServiceController.Auth(string linkToken)
        {
            return _overlay.elrerioIdService.Server.GoogleAuth(linkToken);
        }

        IServerRequest<UserServiceData> ILoginServiceController.LinkService(string linkToken)
        {
            return _overlay.elrerioIdService.Server.LinkGoogle(linkToken);
        }

        IServerRequest<object> ILoginServiceController.UnlinkService(string id)
        {
            return _overlay.elrerioIdService.Server.UnlinkService(id, GetServiceType());
        }

        /// <summary>
        /// Left empty, so signing out of linked services does nothing for Google.
        /// </summary>
        void ILoginServiceController.SignOut()
        {
        }
    }
}
