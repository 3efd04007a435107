/*
 * Adapts Game Center login to ILoginServiceController under "gamecenter". Game Center yields a
 * credentials object instead of a token, so GetLinkToken serializes it to JSON to fit the
 * string-based interface. Auth and LinkService deserialize it back into GameCenterCredentials
 * before building the server request. Through AuthController and the link token, the credentials
 * travel only as that JSON string.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace BackOfficeSDK
{
    internal class GameCenterLoginServiceController: ILoginServiceController
    {
        private readonly OverlayController _overlay;
        private readonly IGameCenterLoginService _gameCenterLoginService;

        public GameCenterLoginServiceController(OverlayController overlay, IGameCenterLoginService gameCenterLoginService)
        {
            _overlay = overlay;
            _gameCenterLoginService = gameCenterLoginService;
        }

        public string GetServiceType()
        {
            return "gamecenter";
        }

        IPromise<string> ILoginServiceController.GetLinkToken()
        {
            Promise<string> tokenPromise = new Promise<string>();
            // Building the controller starts the Game Center login, including its no-connection
            // retry window.
            GameCenterLoginRequestController request = new GameCenterLoginRequestController(_overlay.CurrentWindowManager, _gameCenterLoginService);
            request.Done(response =>
            {
                // Missing credentials become a null token, which AuthController treats as no
                // sign-in and only ends its loading.
                string serviceToken = response.credentials != null ? JsonConvert.SerializeObject(response.credentials) : null;
                tokenPromise.Resolve(serviceToken);
            });
            return tokenPromise;
        }

        IServerRequest<ServiceAuthResponseData> ILoginServiceController.Auth(string linkToken)
        {
            // linkToken must be the JSON that GetLinkToken produced, because it is read back into
            // GameCenterCredentials here.
            GameCenterCredentials credentials = JsonConvert.DeserializeObject<GameCenterCredentials>(linkToken);
            return _overlay.elrerioIdService.Server.GameCenterAuth(credentials);
        }

        IServerRequest<UserServiceData> ILoginServiceController.LinkService(string linkToken)
        {
            GameCenterCredentials credentials = JsonConvert.DeserializeObject<GameCenterCredentials>(linkToken);
            return _overlay.elrerioIdService.Server.LinkGameCenter(credentials);
        }

        IServerRequest<object> ILoginServiceController.UnlinkService(string id)
        {
            return _overlay.elrerioIdService.Server.UnlinkService(id, GetServiceType());
        }

        /// <summary>
        /// Left empty, so signing out of linked services does nothing for Game Center.
        /// </summary>
        void ILoginServiceController.SignOut()
        {
        }
    }
}
