/*
 * Confirms sign-out of the current account, either on this device or on all devices, with an
 * option to remember the account. The LogOut reply may carry a guest id, token and recovery token.
 * The guest account replaces the registered one, and the email is saved with the recovery token if
 * the user asked to be remembered, or removed from saved emails otherwise. Linked social services
 * are then signed out, and routing goes to account selection or login based on the updated saved
 * emails.
 */
namespace BackOfficeSDK
{
    internal class SignOutWindowState : BaseWindowState
    {
        private ISignOutWindow _window;

        /// <summary>
        /// Read at entry from the registered account, before sign-out changes it, so the completion
        /// handler can still use the signed-out user's email.
        /// </summary>
        private string _email;

        public SignOutWindowState()
        {
        }

        public override void OnEnterState(OverlayController overlay)
        {
            base.OnEnterState(overlay);
            _email = _overlay.elrerioIdService.Account.internalAccount.email;
            _overlay.CurrentWindowManager.LoadWindow<ISignOutWindow>("SignOut").Done(OnWindowLoaded);
        }

        private void OnWindowLoaded(ISignOutWindow window)
        {
            _window = window;
            _window.Open();
            _window.CancelButtonClickEvent += OnBackButtonClick;
            _window.SignOutButtonClickEvent += OnSignOutButtonClick;
            _window.SignOutAllDevicesButtonClickEvent += OnSignOutAllDevicesButtonClick;
            _window.UpdateEmail(_email);
        }

        public override void OnExitState()
        {
            _window.CancelButtonClickEvent -= OnBackButtonClick;
            _window.SignOutButtonClickEvent -= OnSignOutButtonClick;
            _window.SignOutAllDevicesButtonClickEvent -= OnSignOutAllDevicesButtonClick;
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
            
            _overlay.Transition(new MainWindowState());
        }

        private void OnSignOutButtonClick(bool rememberAccount)
        {
            SignOut(rememberAccount, false);
        }

        private void OnSignOutAllDevicesButtonClick(bool rememberAccount)
        {
            SignOut(rememberAccount, true);
        }

        private void SignOut(bool rememberAccount, bool allDevices)
        {
            // Both sign-out buttons share this guard, so a second click on either while the
            // request runs is ignored.
            if (IsBusy)
            {
                return;
            }

            StartLoading();

            IServerRequest<LogOutResponseData> request = _overlay.elrerioIdService.Server.LogOut(allDevices);
            IPromise<ServerResponse<LogOutResponseData>> promise = _overlay.CreateServerRequestController(request);
            promise.Done(resp => OnSignOutRequestCompleted(rememberAccount, resp));
        }

        private void OnSignOutRequestCompleted(bool rememberAccount, ServerResponse<LogOutResponseData> response)
        {
            FinishLoading();

            if (response.IsTokenExpiredError())
            {
                // In this case the window should load other state - the state of reauthorization.
                ProcessExpiredTokenCase();
            }
            else if (!response.isError)
            {
                // Read before the guest update below, and this reference is what
                // SignOutFromLinkedSocialServices receives.
                Account account = _overlay.elrerioIdService.Account;

                if (response.data != null)
                {
                    _overlay.elrerioIdService.UpdateGuestAccount(response.data.id, response.data.token);
                }

                // Remembering needs the recovery token from the reply. With no reply data, the
                // email is removed even if rememberAccount is true.
                if (rememberAccount && response.data != null)
                {
                    _overlay.elrerioIdService.LocalStorage.AddSavedEmail(_email, response.data.recoveryToken);
                }
                else
                {
                    _overlay.elrerioIdService.LocalStorage.RemoveSavedEmail(_email);
                }

                _overlay.SignOutFromLinkedSocialServices(account);
                
                // Saved emails have just been updated. For example, signing out of the only saved
                // account without remembering it leads to login rather than account selection.
                TransitionToNotRegisteredState();
            }
        }

        private void StartLoading()
        {
            IsBusy = true;
            _window.StartSignOutLoading();
        }

        private void FinishLoading()
        {
            IsBusy = false;
            _window.FinishSignOutLoading();
        }
    }
}
