/*
 * Shows the loading screen while re-running the server init request, then closes the overlay. The
 * request uses the non-cancelable controller, and any error just sends it again, so the state ends
 * only after a successful reply. That reply becomes either the registered account or a guest
 * account with its id and token.
 */
namespace BackOfficeSDK
{
    internal class ReinitState : OverlayState
    {
        private IWindow _loadingScreen;

        public ReinitState()
        {
        }

        public override void OnEnterState(OverlayController overlay)
        {
            base.OnEnterState(overlay);
            _overlay.CurrentWindowManager.LoadWindow("LoadingScreen").Done(OnWindowLoaded);
        }

        public override void OnExitState()
        {
            _loadingScreen.Close();
            _loadingScreen.GetDisablePromise().Done(_exitPromise.Resolve);
        }

        private void OnWindowLoaded(IWindow window)
        {
            _loadingScreen = window;
            _loadingScreen.Open();
            ReInit();
        }

        private void ReInit()
        {
            IServerRequest<InitResponseData> request = _overlay.elrerioIdService.Server.Init(true);
            IPromise<ServerResponse<InitResponseData>> promise = _overlay.CreateServerRequestControllerNonCancelable(request);
            promise.Done(OnInit);
        }

        private void OnInit(ServerResponse<InitResponseData> response)
        {
            if (response.isError)
            {
                // Each failed reply reaching this point has already passed through the request
                // controller's error or no-connection window.
                ReInit();
            }
            else
            {
                if (response.data.isRegistered)
                {
                    _overlay.elrerioIdService.UpdateRegisteredAccount(response.data);
                }
                else
                {
                    _overlay.elrerioIdService.UpdateGuestAccount(response.data.id, response.data.token);
                }
                
                _overlay.Close();
            }
        }
    }
}
