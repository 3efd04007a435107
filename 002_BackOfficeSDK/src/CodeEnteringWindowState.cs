/*
 * Drives the window where the user types the code for a pending email login request. On entry it
 * loads the window asynchronously and wires its cancel and submit events. Submitting sends the
 * request id and code through the overlay's request controller, and IsBusy blocks further clicks
 * until the reply arrives. Success stores the returned account and moves to the
 * successful-connection state; client error codes 2 or 4 and the back button return to email login
 * with the same email and link token. Both exits clear the code request saved in local storage, so
 * LoadingScreenState stops resuming here.
 */
namespace BackOfficeSDK
{
    internal class CodeEnteringWindowState : BaseWindowState
    {
        /// <summary>
        /// Email, server request id and optional link token come from the email step or from a
        /// saved code request. The token is handed back on return so that email login keeps it.
        /// </summary>
        private readonly string _email;
        private readonly string _requestId;
        private readonly AuthLinkToken _linkToken;

        private ICodeEnteringWindow _window;

        public CodeEnteringWindowState(string email, string requestId, AuthLinkToken linkToken)
        {
            _email = email;
            _requestId = requestId;
            _linkToken = linkToken;
        }

        public override void OnEnterState(OverlayController overlay)
        {
            base.OnEnterState(overlay);
            _overlay.CurrentWindowManager.LoadWindow<ICodeEnteringWindow>("CodeEntering")
                .Done(OnWindowLoaded);
        }

        private void OnWindowLoaded(ICodeEnteringWindow window)
        {
            _window = window;
            _window.Open();
            _window.CancelButtonClickEvent += OnBackButtonClick;
            _window.SubmitCodeButtonClickEvent += OnSubmitCodeButtonClick;
            _window.UpdateEmail(_email);
        }

        public override void OnExitState()
        {
            _window.CancelButtonClickEvent -= OnBackButtonClick;
            _window.SubmitCodeButtonClickEvent -= OnSubmitCodeButtonClick;
            _window.Close();
            
            base.OnExitState();
            
            _exitPromise.Resolve();
        }

        protected override bool IsBackButtonVisible()
        {
            return true;
        }

        protected override void OnBackButtonClick()
        {
            if (IsBusy)
            {
                return;
            }
            
            TranistionToPreviousWindowState();
        }

        /// <summary>
        /// The code arrives from the window as an unsigned integer. IsBusy is set before the
        /// request is sent, so a second submit or a back click during the wait returns early.
        /// </summary>
        private void OnSubmitCodeButtonClick(uint code)
        {
            if (IsBusy)
            {
                return;
            }
            
            IsBusy = true;
            
            _window.StartCodeSubmitLoading();

            IServerRequest<UserResponseData> request = _overlay.elrerioIdService.Server.SubmitCode(_requestId, code);
            IPromise<ServerResponse<UserResponseData>> promise = _overlay.CreateServerRequestController(request);
            promise.Done(OnSubmitCodeRequestCompleted);
        }

        /// <summary>
        /// IsBusy and the loading indicator are reset first, for every outcome. A client error
        /// other than 2 or 4, or a network error, leaves the user here to try again. By this point
        /// the request controller has already shown its error window.
        /// </summary>
        private void OnSubmitCodeRequestCompleted(ServerResponse<UserResponseData> response)
        {
            IsBusy = false;
            
            _window.FinishCodeSubmitLoading();
            
            if (response.internalClientError != null)
            {
                int errorCode = response.internalClientError.code;
                
                if (errorCode == 2 
                    || errorCode == 4)
                {
                    TranistionToPreviousWindowState();
                }
            }
            else if (!response.isError)
            {
                _overlay.elrerioIdService.UpdateRegisteredAccount(response.data);
                
                // We are successfully logged in => So we should show successful connection window
                _overlay.Transition(new SuccessfulConnectionWindowState());

                RemoveSavedCodeRequest();
            }
        }

        /// <summary>
        /// Used by the back button and by the two error codes. The saved request is cleared
        /// afterwards, so a later start takes the normal not-registered path instead of returning
        /// to code entry.
        /// </summary>
        private void TranistionToPreviousWindowState()
        {
            _overlay.Transition(new LoginWithEmailWindowState(_email, _linkToken));

            RemoveSavedCodeRequest();
        }

        private void RemoveSavedCodeRequest()
        {
            _overlay.elrerioIdService.LocalStorage.RemoveCodeRequest();
        }
    }
}
