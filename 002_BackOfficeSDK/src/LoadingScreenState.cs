/*
 * Shows a loading screen and decides which state comes next. A registered account is refreshed
 * with GetMyUser once the screen's open animation finishes. That reply leads to the main window,
 * to the not-registered flow if the token expired, or to closing the overlay on other errors. An
 * unregistered user resumes code entry if email login saved a code request, and otherwise goes to
 * account selection or login.
 */
namespace BackOfficeSDK
{
    internal class LoadingScreenState : OverlayState
    {
        private IWindow _loadingScreen;

        public LoadingScreenState()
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
            // Exit completes only after the window reports it is disabled, unlike the window
            // states, which resolve their exit promise at once.
            _loadingScreen.GetDisablePromise().Done(_exitPromise.Resolve);
        }

        private void OnWindowLoaded(IWindow window)
        {
            _loadingScreen = window;
            _loadingScreen.Open();
            MoveNextState();
        }

        private void MoveNextState()
        {
            if (_overlay.elrerioIdService.Account.IsRegistered)
            {
                MoveNextStateRegistered();
            }
            else
            {
                MoveNextStateNotRegistered();
            }
        }

        private void MoveNextStateRegistered()
        {
            // The request object is built here, but CreateServerRequestController, which sends it,
            // runs only after the open animation completes.
            string token = _overlay.elrerioIdService.Account.Token;
            bool force = _overlay.elrerioIdService.ShouldForceAccountRequest();
            IServerRequest<UserResponseData> request = _overlay.elrerioIdService.Server.GetMyUser(token, force);

            _loadingScreen.GetOpenAnimationPromise().Done(() =>
            {
                IPromise<ServerResponse<UserResponseData>> loadUserPromise = _overlay.CreateServerRequestController(request);
                loadUserPromise.Done(OnMyUserRequestCompleted);
            });
        }

        private void MoveNextStateNotRegistered()
        {
            SavedCodeRequest savedCodeRequest = _overlay.elrerioIdService.LocalStorage.GetCodeRequest();
            if (savedCodeRequest != null)
            {
                AuthLinkToken linkToken = null;
                // A link token is rebuilt only when both saved fields are present; otherwise code
                // entry goes ahead without one.
                if (savedCodeRequest.linkType != null 
                    && savedCodeRequest.linkToken != null)
                {
                    linkToken = new AuthLinkToken
                    {
                        serviceType = savedCodeRequest.linkType,
                        value = savedCodeRequest.linkToken
                    };
                }

                _overlay.Transition(new CodeEnteringWindowState(savedCodeRequest.email, savedCodeRequest.requestId, linkToken));
            }
            else
            {
                TransitionToNotRegisteredState();
            }
        }
        
        private void OnMyUserRequestCompleted(ServerResponse<UserResponseData> response)
        {
            if (response.IsTokenExpiredError())
            {
                // In this case the window should load other state - the state of reauthorization.
                ProcessExpiredTokenCase();
            }
            else if (response.isError)
            {
                ForceQuit();
            }
            else
            {
                // A cached reply updates only the token and keeps the stored account data, while a
                // fresh reply replaces the whole registered account. Both lead to the main window.
                if (response.data.cached)
                {
                    _overlay.elrerioIdService.UpdateToken(response.data.token);
                    _overlay.Transition(new MainWindowState());
                }
                else
                {
                    _overlay.elrerioIdService.UpdateRegisteredAccount(response.data);
                    _overlay.Transition(new MainWindowState());
                }
            }
        }

        /// <summary>
        /// Closes the loading screen with ForceClose rather than Close before the overlay shuts
        /// down because of the network error.
        /// </summary>
        private void ForceQuit()
        {
            _loadingScreen.ForceClose();
            _overlay.CloseDueNetworkError();
        }
    }
}
