/*
 * Handles email login. The user enters an email, optionally alongside a link token from a social
 * service that is not yet linked, and the state sends an auth request. On success the email,
 * request id and link token are saved to local storage before moving to code entry, so a restart
 * can resume there. The same window embeds an AuthController for social login, which is hidden
 * when the login screen is split; its listener callbacks toggle IsBusy, finish a login or record a
 * new link token.
 */
using System;

namespace BackOfficeSDK
{
    internal class LoginWithEmailWindowState : BaseWindowState, IAuthControllerListener
    {
        /// <summary>
        /// Prefill for the email field. A null or empty value leaves the field as the window loads
        /// it.
        /// </summary>
        private readonly string _initialEmail;

        /// <summary>
        /// Not readonly, because ServiceNotLinked replaces it when the embedded social login finds
        /// an unlinked service.
        /// </summary>
        private AuthLinkToken _linkToken;
        private ILoginWithEmailWindow _window;
        
        private AuthController _authController;

        public LoginWithEmailWindowState(string email, AuthLinkToken linkToken)
        {
            _initialEmail = email;
            _linkToken = linkToken;
        }

        public override void OnEnterState(OverlayController overlay)
        {
            base.OnEnterState(overlay);

            _overlay.CurrentWindowManager.LoadWindow<ILoginWithEmailWindow>("LoginWithEmail").Done(OnWindowLoaded);
            HideEmail();
        }

        private void OnWindowLoaded(ILoginWithEmailWindow window)
        {
            _window = window;
            _window.Open();
            _window.CancelButtonClickEvent += OnBackButtonClick;
            _window.SubmitEmailButtonClickEvent += OnSubmitEmailButtonClick;

            if (!string.IsNullOrEmpty(_initialEmail))
            {
                _window.UpdateEmail(_initialEmail);
            }

            _window.UpdateLinkTokenErrorStatus(_linkToken);
            _window.UpdateBackButtonVisibility(IsBackButtonVisible());

            _authController = new AuthController(_overlay, _window.AuthView, this);
            _authController.Enable();
            // Social buttons appear here only when the login screen is not split. In split mode,
            // EmailOrFacebookWindowState offers them instead.
            _authController.UpdateVisibility(!_overlay.ShouldLoginScreenBeSplitted());
        }

        public override void OnExitState()
        {
            _authController.Disable();
            _window.CancelButtonClickEvent -= OnBackButtonClick;
            _window.SubmitEmailButtonClickEvent -= OnSubmitEmailButtonClick;
            _window.Close();
            
            base.OnExitState();
            
            _exitPromise.Resolve();
        }

        /// <summary>
        /// In split mode the back button always shows, because it returns to the email-or-social
        /// screen. Otherwise it shows only when saved emails give an account selection to return
        /// to.
        /// </summary>
        protected override bool IsBackButtonVisible()
        {
            if (_overlay.ShouldLoginScreenBeSplitted())
            {
                return true;
            }
            
            return _overlay.elrerioIdService.LocalStorage.GetSavedEmailsCount() > 0;
        }

        protected override void OnBackButtonClick()
        {
            if (IsBusy)
            {
                return;
            }

            // A pending link token means the user is signed in to that social service, so that
            // session is signed out before leaving.
            if (_linkToken != null)
            {
                ILoginServiceController controller = _overlay.GetLoginServiceControllerByType(_linkToken.serviceType);
                controller.SignOut();
            }

            if (_overlay.ShouldLoginScreenBeSplitted())
            {
                _overlay.Transition(new EmailOrFacebookWindowState());
            }
            else
            {
                _overlay.Transition(new AccountSelectionWindowState());
            }
        }

        private void OnSubmitEmailButtonClick(string email)
        {
            IsBusy = true;
            _window.StartEmailSubmitLoading();

            email = email.ToLowerInvariant();
            // Only the token's value is sent. With no link token, null is sent.
            IServerRequest<AuthResponseData> request = _overlay.elrerioIdService.Server.Auth(email, _linkToken?.value);
            IPromise<ServerResponse<AuthResponseData>> promise = _overlay.CreateServerRequestController(request);
            promise.Done(resp => OnSubmitEmailCompleted(email, resp));
        }

        private void OnSubmitEmailCompleted(string email, ServerResponse<AuthResponseData> response)
        {
            IsBusy = false;
            _window.FinishEmailSubmitLoading();
            
            // On an error, nothing changes beyond the reset above. The request controller has
            // already shown its error window, and the user stays here to submit again.
            if (!response.isError)
            {
                var savedCodeRequest = new SavedCodeRequest
                {
                    email = email,
                    requestId = response.data.requestId
                };
                
                if (_linkToken != null)
                {
                    savedCodeRequest.linkType = _linkToken.serviceType;
                    savedCodeRequest.linkToken = _linkToken.value;
                }

                // We should remember that in case if user closes the app, we should start again
                // with the code entering window.
                _overlay.elrerioIdService.LocalStorage.SaveCodeRequest(savedCodeRequest);

                _overlay.Transition(new CodeEnteringWindowState(email, response.data.requestId, _linkToken));
            }
        }

        void IAuthControllerListener.StartAuthLoading()
        {
            IsBusy = true;
            _window.EnableButtons(false);
        }

        void IAuthControllerListener.FinishAuthLoading()
        {
            IsBusy = false;
            _window.EnableButtons(true);
        }

        void IAuthControllerListener.AuthSuccess(UserResponseData userResponseData)
        {
            _overlay.elrerioIdService.UpdateRegisteredAccount(userResponseData);
            _overlay.Transition(new MainWindowState());
        }

        /// <summary>
        /// The state stays on this window and only records the token, so the next email submit
        /// sends it with the auth request.
        /// </summary>
        void IAuthControllerListener.ServiceNotLinked(AuthLinkToken linkToken)
        {
            _linkToken = linkToken;
            _window.UpdateLinkTokenErrorStatus(_linkToken);
        }
    }
}
