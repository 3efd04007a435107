/*
 * Settings screen for linking and unlinking external login services on the signed-in account.
 * Linking asks the service's login controller for a token, wraps its link request in
 * SocialServerRequestDecorator and sends it through the overlay; unlinking sends the service id.
 * IsBusy and a per-service loading indicator cover the whole operation: the OnStart helpers set
 * them and the OnFinish helpers clear them, whatever the outcome. On success, the account's links
 * list, local storage and window are updated together, while an expired token removes the account
 * and routes to the not-registered flow.
 */
using System;
using System.Linq;

namespace BackOfficeSDK
{
    internal class SettingsWindowState : BaseWindowState
    {
        private ISettingsWindow _window;

        private InternalAccount _internalAccount;

        public SettingsWindowState()
        {
        }

        public override void OnEnterState(OverlayController overlay)
        {
            base.OnEnterState(overlay);
            _internalAccount = overlay.elrerioIdService.Account.internalAccount;

            // The stored account can have null links, so an empty list is put in place for the
            // window and for the later Add and RemoveAll calls.
            if (_internalAccount.links == null)
            {
                _internalAccount.links = new System.Collections.Generic.List<UserServiceData>();
            }

            _overlay.CurrentWindowManager.LoadWindow<ISettingsWindow>("Settings").Done(OnWindowLoaded);
        }

        private void OnWindowLoaded(ISettingsWindow window)
        {
            _window = window;
            _window.Open();
            _window.LinkServiceButtonClickEvent += OnLinkServiceButtonClick;
            _window.UnlinkServiceButtonClickEvent += OnUnlinkServiceButtonClick;

            short currentAppId = _overlay.elrerioIdService.ApplicationId;
            UserApplicationData currentApp = _internalAccount.applications.FirstOrDefault(a => a.id == currentAppId);
            _window.UpdateMyApp(currentApp);
            // The window receives both the linked services and the full list of supported
            // services.
            _window.UpdateServices(_internalAccount.links, _overlay.GetSupportedLoginServices());
        }

        public override void OnExitState()
        {
            _window.LinkServiceButtonClickEvent -= OnLinkServiceButtonClick;
            _window.UnlinkServiceButtonClickEvent -= OnUnlinkServiceButtonClick;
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

        private void OnLinkServiceButtonClick(string serviceType)
        {
            if (IsBusy)
            {
                return;
            }

            // Busy state starts before the token prompt, so clicks on any service are ignored
            // while the external sign-in is pending.
            OnStartServiceLink(serviceType);
            ILoginServiceController controller = _overlay.GetLoginServiceControllerByType(serviceType);
            IPromise<string> promise = controller.GetLinkToken();
            promise.Done(token => OnLinkTokenReceived(serviceType, token));
        }

        private void OnLinkTokenReceived(string serviceType, string token)
        {
            // A null token ends the operation without a server request and clears the busy flag
            // and loading indicator.
            if (token != null)
            {
                ILoginServiceController controller = _overlay.GetLoginServiceControllerByType(serviceType);
                IServerRequest<UserServiceData> request = controller.LinkService(token);
                request = new SocialServerRequestDecorator<UserServiceData>(request, controller);

                _overlay.CreateServerRequestController(request)
                    .Done(resp => OnLinkServiceRequestCompleted(serviceType, resp));
            }
            else
            {
                OnFinishServiceLink(serviceType);
            }
        }

        private void OnLinkServiceRequestCompleted(string serviceType, ServerResponse<UserServiceData> response)
        {
            // Loading ends before the outcome is checked, so it is cleared for expiry, error and
            // success alike.
            OnFinishServiceLink(serviceType);
            
            if (response.IsTokenExpiredError())
            {
                // In this case the window should load other state - the state of reauthorization.
                ProcessExpiredTokenCase();
            }
            else if (!response.isError)
            {
                // SaveAccountToLocalStorage runs after the Add, so the stored account includes the
                // new link.
                _internalAccount.links.Add(response.data);
                _overlay.elrerioIdService.SaveAccountToLocalStorage();
                _window.AddService(response.data);
            }
        }

        private void OnUnlinkServiceButtonClick(UserServiceData service)
        {
            if (IsBusy)
            {
                return;
            }
            
            // A null service is ignored after the busy check, so no loading starts.
            if (service == null)
            {
                return;
            }

            OnStartServiceUnlink(service);
            ILoginServiceController controller = _overlay.GetLoginServiceControllerByType(service.type);
            IServerRequest<object> request = controller.UnlinkService(service.id);
            _overlay.CreateServerRequestController(request)
                .Done(resp => OnUnlinkServiceRequestCompleted(service, resp));
        }

        private void OnUnlinkServiceRequestCompleted(UserServiceData service, ServerResponse<object> response)
        {
            OnFinishServiceUnlink(service);

            if (response.IsTokenExpiredError())
            {
                // In this case the window should load other state - the state of reauthorization.
                ProcessExpiredTokenCase();
            }
            else if (!response.isError)
            {
                // Removal is by reference, so only the exact object the window passed is removed,
                // not other entries with equal fields.
                _internalAccount.links.RemoveAll(x => ReferenceEquals(x, service));
                _overlay.elrerioIdService.SaveAccountToLocalStorage();
                _window.RemoveService(service);

                // After the server unlink, the local session with that service is signed out as
                // well.
                ILoginServiceController controller = _overlay.GetLoginServiceControllerByType(service.type);
                controller.SignOut();
            }
        }
        
        private void OnStartServiceLink(string serviceType)
        {
            IsBusy = true;
            _window.StartLinkLoading(serviceType);
        }

        private void OnFinishServiceLink(string serviceType)
        {
            IsBusy = false;
            _window.FinishLinkLoading(serviceType);
        }

        private void OnStartServiceUnlink(UserServiceData service)
        {
            IsBusy = true;
            _window.StartUnlinkLoading(service);
        }

        private void OnFinishServiceUnlink(UserServiceData service)
        {
            IsBusy = false;
            _window.FinishUnlinkLoading(service);
        }
    }
}
