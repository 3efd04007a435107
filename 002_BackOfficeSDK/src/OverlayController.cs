/*
 * Central object of the overlay UI, owning the navigation between window states, the social login
 * controllers and the listener that receives results. Show opens the canvas and starts navigation
 * at LoadingScreenState, and states then move on through Transition. Close and
 * CloseDueNetworkError stop navigation, close the canvas and report to the listener. It also
 * builds the request controllers that add no-connection handling to server and Facebook token
 * requests, and looks up login controllers by service type. Transition, Close and the request
 * factories use the navigation and window manager that Show sets, so they rely on Show having run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BackOfficeSDK
{
    internal class OverlayController
    {
        /// <summary>
        /// Shared with every state and login controller, which reach storage, the server and the
        /// current account through it.
        /// </summary>
        public readonly DorberoIdService elrerioIdService;

        public IWindowManager CurrentWindowManager { get; private set; }
        
        private readonly ICanvasManager _canvasManager;
        /// <summary>
        /// Built once in the constructor from the service's login factory. Its order is both the
        /// lookup order and the order of the supported services list.
        /// </summary>
        private List<ILoginServiceController> _loginControllers;
        private OverlayNavigation _navigation;
        private IDorberoIdOverlayListener _overlayListener;

        public OverlayController(DorberoIdService elrerioIdService, ICanvasManager canvasManager)
        {
            this.elrerioIdService = elrerioIdService;
            _canvasManager = canvasManager;
            _loginControllers = elrerioIdService.socialLoginFactory.CreateLoginControllers(this);
        }

        public void Show(IDorberoIdOverlayListener overlayListener)
        {
            // A second Show while the overlay is open is ignored. Hide clears _navigation so the
            // overlay can be shown again.
            if (_navigation != null) return;

            _overlayListener = overlayListener;
            // The window manager is fetched again on each Show and used for all windows and
            // requests until the next Show.
            CurrentWindowManager = _canvasManager.GetCurrentWindowManager();

            _navigation = new OverlayNavigation(this);
            CurrentWindowManager.LoadCanvas().Done(canvas =>
            {
                canvas.Open();
                // Navigation starts only after the canvas has loaded and opened, so the first
                // state always has a canvas to subscribe to.
                _navigation.Start(new LoadingScreenState());
            });
        }

        public void Transition(IOverlayState nextState)
        {
            _navigation.Transition(nextState);
        }

        public void Close()
        {
            Hide();

            // Hide runs first, so the overlay is already closed when the listener receives the
            // current account.
            if (_overlayListener != null)
                _overlayListener.OnOverlayClosed(elrerioIdService.Account);
        }

        public void CloseDueNetworkError()
        {
            Hide();

            // Used when the overlay cannot continue without a connection, and it reports a fixed
            // message instead of an account.
            if (_overlayListener != null)
                _overlayListener.OnOverlayError("No connection error");
        }

        public IPromise<ServerResponse<T>> CreateServerRequestController<T>(IServerRequest<T> request)
        {
            // The two server factories differ only in the boolean passed to
            // ServerRequestController: true here, false in the NonCancelable variant.
            return new ServerRequestController<T>(CurrentWindowManager, request, true);
        }

        public IPromise<ServerResponse<T>> CreateServerRequestControllerNonCancelable<T>(IServerRequest<T> request)
        {
            return new ServerRequestController<T>(CurrentWindowManager, request, false);
        }

        public IPromise<FacebookTokenResponse> CreateFacebookTokenRequestController()
        {
            // The request gets the overlay listener so the listener can supply the Facebook token.
            FacebookTokenRequest facebookTokenRequest = new FacebookTokenRequest(_overlayListener);
            return new FacebookTokenRequestController(CurrentWindowManager, facebookTokenRequest);
        }

        public void OnFacebookUnlinked()
        {
            if (_overlayListener != null)
                _overlayListener.OnFacebookUnlinked();
        }

        public void OnGooglePlayGamesUnlinked()
        {
            if (_overlayListener != null)
                _overlayListener.OnGooglePlayGamesUnlinked();
        }

        public bool ShouldLoginScreenBeSplitted()
        {
            // The number of login controllers is the number of service buttons the login screen
            // has to fit. The window manager decides from that count whether to split it.
            int availableAuthButtonsCount = _loginControllers.Count;
            return CurrentWindowManager.ShouldLoginScreenBeSplitted(availableAuthButtonsCount);
        }

        public ILoginServiceController GetLoginServiceControllerByType(string type)
        {
            // A linear scan in which the first controller with a matching type wins, and an
            // unknown type gives null.
            for (int i = 0; i < _loginControllers.Count; i++)
            {
                if (type == _loginControllers[i].GetServiceType())
                {
                    return _loginControllers[i];
                }
            }

            return null;
        }

        public void SignOutFromLinkedSocialServices(Account account)
        {
            for (int i = 0; i < _loginControllers.Count; i++)
            {
                ILoginServiceController loginServiceController = _loginControllers[i];
                // Only services linked on this account are signed out. With facebook and google
                // linked, for example, Facebook notifies the listener and Google does nothing.
                if (account.IsAnyAccountLinked(loginServiceController.GetServiceType()))
                {
                    loginServiceController.SignOut();
                }
            }
        }

        public List<string> GetSupportedLoginServices()
        {
            return _loginControllers.Select(x => x.GetServiceType()).ToList();
        }

        private void Hide()
        {
            // Stopping exits the current state before the reference is dropped, and the null is
            // what lets Show run again.
            _navigation.Stop();
            _navigation = null;
            CurrentWindowManager.Canvas.Close();
        }
    }
}
