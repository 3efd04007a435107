/*
 * Shows the split login screen, which offers either email login or a social login through an
 * AuthController. The controller reports back through the IAuthControllerListener methods. Loading
 * toggles IsBusy and the window's buttons, success stores the account and opens the main window,
 * and an unlinked social account moves to email login with its link token. The back button leads
 * to account selection and is visible only when saved emails exist.
 */
namespace BackOfficeSDK
{
    internal class EmailOrFacebookWindowState : BaseWindowState, IAuthControllerListener
    {
        private IEmailOrFacebookWindow _window;

        private AuthController _authController;

        public EmailOrFacebookWindowState()
        {
        }

        public override void OnEnterState(OverlayController overlay)
        {
            base.OnEnterState(overlay);
            
            _overlay.CurrentWindowManager.LoadWindow<IEmailOrFacebookWindow>("EmailOfFbConnection")
                .Done(OnWindowLoaded);

            // Called right after the load request, without waiting for the window to finish
            // loading.
            HideEmail();
        }

        private void OnWindowLoaded(IEmailOrFacebookWindow window)
        {
            _window = window;
            _window.Open();
            _window.ConnectViaEmailButtonClickEvent += OnConnectViaEmailButtonClick;
            _authController = new AuthController(_overlay, _window.AuthView, this);
            _authController.Enable();
        }

        public override void OnExitState()
        {
            // The controller is disabled before the window closes, which reverses the order used
            // in OnWindowLoaded.
            _authController.Disable();
            _window.ConnectViaEmailButtonClickEvent -= OnConnectViaEmailButtonClick;
            _window.Close();
            
            base.OnExitState();
            
            _exitPromise.Resolve();
        }

        protected override bool IsBackButtonVisible()
        {
            return _overlay.elrerioIdService.LocalStorage.GetSavedEmailsCount() > 0;
        }

        protected override void OnBackButtonClick()
        {
            if (IsBusy)
            {
                return;
            }
            
            _overlay.Transition(new AccountSelectionWindowState());
        }

        private void OnConnectViaEmailButtonClick()
        {
            if (IsBusy)
            {
                return;
            }
            
            _overlay.Transition(new LoginWithEmailWindowState(null, null));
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
        /// The token is passed on so that email login sends its value with the auth request.
        /// </summary>
        void IAuthControllerListener.ServiceNotLinked(AuthLinkToken linkToken)
        {
            _overlay.Transition(new LoginWithEmailWindowState(null, linkToken));
        }
    }
}
