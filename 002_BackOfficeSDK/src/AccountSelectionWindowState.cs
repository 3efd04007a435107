/*
 * Lists the emails saved in local storage as connected accounts and lets the user resume one,
 * forget one or go on to login. Entering loads the header through the base and then the account
 * window, subscribes to its three click events and adds one entry per saved email. Exiting
 * unsubscribes, closes the window and resolves the exit promise, which lets navigation enter the
 * next state. Selecting an account fetches that user with the token saved for the email. The reply
 * leads to the main window, to a fresh login for that email, or back to the list.
 */
namespace BackOfficeSDK
{
    internal class AccountSelectionWindowState : BaseWindowState
    {
        private IAccountSelectionWindow _window;

        public override void OnEnterState(OverlayController overlay)
        {
            base.OnEnterState(overlay);
            // The window is filled only inside the load callback, so the saved emails are read
            // when the window is ready.
            _overlay.CurrentWindowManager.LoadWindow<IAccountSelectionWindow>("ConnectedAccount").Done(window =>
            {
                _window = window;
                _window.Open();
                _window.SelectAccountButtonClickEvent += OnSelectAccountButtonClick;
                _window.RemoveAccountButtonClickEvent += OnRemoveAccountButtonClick;
                _window.ConnectAccountButtonClickEvent += OnConnectAccountButtonClick;

                // The count is re-read on every pass, and each index maps to one saved email in
                // storage order.
                for (int i = 0; i < _overlay.elrerioIdService.LocalStorage.GetSavedEmailsCount(); i++)
                {
                    string email = _overlay.elrerioIdService.LocalStorage.GetSavedEmail(i);
                    _window.AddSavedAccount(email);
                }
            });

            // No account is active in this state, so the header shows no email.
            HideEmail();
        }

        public override void OnExitState()
        {
            _window.SelectAccountButtonClickEvent -= OnSelectAccountButtonClick;
            _window.RemoveAccountButtonClickEvent -= OnRemoveAccountButtonClick;
            _window.ConnectAccountButtonClickEvent -= OnConnectAccountButtonClick;

            _window.Close();

            base.OnExitState();
            // OverlayNavigation enters the next state only after this promise resolves, and
            // BaseWindowState.OnExitState does not resolve it, so this line has to stay.
            _exitPromise.Resolve();
        }

        private void OnSelectAccountButtonClick(string email)
        {
            if (IsBusy)
                return;

            // IsBusy stays true until OnMyUserRequestCompleted runs, so clicks on all three
            // buttons and the base quit button are ignored while the request is pending.
            IsBusy = true;
            _window.StartAccountLoading(email);

            // The stored token for this email is reused, so no new sign-in is needed to resume the
            // account.
            string authToken = _overlay.elrerioIdService.LocalStorage.GetSavedEmailToken(email);
            IServerRequest<UserResponseData> request = _overlay.elrerioIdService.Server.GetMyUser(authToken, true);
            IPromise<ServerResponse<UserResponseData>> promise = _overlay.CreateServerRequestController(request);

            promise.Done(resp => { OnMyUserRequestCompleted(email, resp); });
        }

        private void OnRemoveAccountButtonClick(string email)
        {
            if (IsBusy)
                return;

            _overlay.elrerioIdService.LocalStorage.RemoveSavedEmail(email);
            // Removing the last saved email leaves nothing to list, so the state goes straight to
            // login instead of updating the window.
            if (_overlay.elrerioIdService.LocalStorage.GetSavedEmailsCount() > 0)
            {
                _window.RemoveSavedAccount(email);
            }
            else
            {
                TransitionToLoginState();
            }
        }

        private void OnConnectAccountButtonClick()
        {
            if (IsBusy)
                return;

            TransitionToLoginState();
        }

        private void OnMyUserRequestCompleted(string email, ServerResponse<UserResponseData> response)
        {
            IsBusy = false;

            // An expired token makes the saved session unusable. The email is forgotten and
            // LoginWithEmailWindowState opens for that same email, so the user signs in again.
            if (response.IsTokenExpiredError())
            {
                _overlay.elrerioIdService.LocalStorage.RemoveSavedEmail(email);
                _overlay.Transition(new LoginWithEmailWindowState(email, null));
                return;
            }

            if (response.isError)
            {
                // Other errors only stop that entry's spinner and keep it in the list, so the user
                // can try again.
                _window.FinishAccountLoading(email);
            }
            else
            {
                // The fetched user becomes the registered account before the main window opens.
                _overlay.elrerioIdService.UpdateRegisteredAccount(response.data);
                _overlay.Transition(new MainWindowState());
            }
        }
    }
}
