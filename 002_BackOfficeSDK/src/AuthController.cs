/*
 * Signs a user in through an external login service chosen on a view's service buttons. Enable
 * passes the supported service types to the view and subscribes to clicks, and Disable
 * unsubscribes. Between those calls, a click gets a token from the matching
 * ILoginServiceController, sends its Auth request through the overlay, and reports the result to
 * the listener. The listener hears StartAuthLoading and FinishAuthLoading around the whole chain.
 * It then gets AuthSuccess when a token is issued, or ServiceNotLinked with a link token when the
 * service account is not tied to a user.
 */
namespace BackOfficeSDK
{
    internal class AuthController
    {
        private readonly OverlayController _overlay;
        private readonly IAuthView _view;
        private readonly IAuthControllerListener _listener;

        public AuthController(OverlayController overlay, IAuthView view, IAuthControllerListener listener)
        {
            _overlay = overlay;
            _view = view;
            _listener = listener;
        }

        /// <summary>
        /// True from a click until the auth request completes or the service yields no token, and
        /// clicks in that span are dropped.
        /// </summary>
        public bool IsBusy { get; private set; }

        public void Enable()
        {
            _view.UpdateServiceButtonVisibility(_overlay.GetSupportedLoginServices());
            _view.ConnectViaServiceButtonClickEvent += OnConnectViaServiceButtonClick;
        }

        public void Disable()
        {
            _view.ConnectViaServiceButtonClickEvent -= OnConnectViaServiceButtonClick;
        }

        public void UpdateVisibility(bool value)
        {
            _view.UpdateVisibility(value);
        }

        private void OnConnectViaServiceButtonClick(string serviceType)
        {
            if (IsBusy)
                return;

            // Loading starts before the token is requested, so the view shows progress during the
            // external sign-in as well.
            OnStartServiceAuthRequest(serviceType);

            // GetLoginServiceControllerByType returns null for a type that has no controller.
            ILoginServiceController loginServiceControllers = _overlay.GetLoginServiceControllerByType(serviceType);
            loginServiceControllers.GetLinkToken().Done(
                serviceToken => { OnServiceTokenReceieved(serviceType, serviceToken); });
        }

        private void OnServiceTokenReceieved(string serviceType, string serviceToken)
        {
            // A null token means the service produced none, for example Game Center without
            // credentials, so only the loading is ended.
            if (serviceToken != null)
            {
                ILoginServiceController loginServiceControllers = _overlay.GetLoginServiceControllerByType(serviceType);
                IServerRequest<ServiceAuthResponseData> request = loginServiceControllers.Auth(serviceToken);
                request = new SocialServerRequestDecorator<ServiceAuthResponseData>(request, loginServiceControllers);
                // The request runs through the overlay's cancelable ServerRequestController, which
                // adds its no-connection handling.
                _overlay.CreateServerRequestController(request).Done(
                    resp => { OnAuthRequestCompleted(serviceType, resp); });
            }
            else
            {
                OnFinishServiceAuthRequest(serviceType);
            }
        }

        private void OnAuthRequestCompleted(string serviceType, ServerResponse<ServiceAuthResponseData> response)
        {
            // Loading ends before the result is checked, so it also ends after an error.
            OnFinishServiceAuthRequest(serviceType);

            // An error response leads to no listener call beyond FinishAuthLoading. The same holds
            // for a response with neither token nor linkToken.
            if (!response.isError)
            {
                if (response.data.token != null)
                {
                    _listener.AuthSuccess(response.data);
                }
                else if (response.data.linkToken != null)
                {
                    AuthLinkToken serviceAuthLinkToken = new AuthLinkToken
                    {
                        serviceType = serviceType,
                        value = response.data.linkToken
                    };
                    _listener.ServiceNotLinked(serviceAuthLinkToken);
                }
            }
        }

        private void OnStartServiceAuthRequest(string serviceType)
        {
            IsBusy = true;
            _view.StartServiceAuthLoading(serviceType);
            _listener.StartAuthLoading();
        }

        private void OnFinishServiceAuthRequest(string serviceType)
        {
            IsBusy = false;
            _view.FinishServiceAuthLoading(serviceType);
            _listener.FinishAuthLoading();
        }
    }

    /// <summary>
    /// Pairs a server link token with the type of the service that issued it.
    /// </summary>
    internal class AuthLinkToken
    {
        public string serviceType;
        public string value;
    }
}
