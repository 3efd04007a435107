/*
 * A promise of a Google Play Games login response that starts the login as soon as it is built. On
 * a network error, a cancelable no-connection window offers Retry, which logs in again, or Close,
 * which resolves with the failed response. Any other response resolves at once. No canvas cancel
 * button is shown for this login.
 */
using UnityEngine;

namespace BackOfficeSDK
{
    internal class GooglePlayLoginRequestController: Promise<GoogleSignInResponse>
    {
        private readonly IWindowManager _windowManager;
        private readonly IGooglePlayLoginService _googlePlayLoginService;

        public GooglePlayLoginRequestController(IWindowManager windowManager, IGooglePlayLoginService googlePlayLoginService)
        {
            _windowManager = windowManager;
            _googlePlayLoginService = googlePlayLoginService;

            Send();
        }

        private void Send()
        {
            IPromise<GoogleSignInResponse> googleSignInPromise = _googlePlayLoginService.Login();
            googleSignInPromise.Done(response =>
            {
                if (response.isNetworkError)
                {
                    // The failed response is kept so the caller can still read it after the user
                    // closes the window.
                    OpenNoConnectionWindow(() => Resolve(response));
                }
                else
                {
                    Resolve(response);
                }
            });
        }

        private void OpenNoConnectionWindow(System.Action callback)
        {
            _windowManager.LoadWindow<INoConnectionWindow>("NoConnection").Done(window =>
            {
                NoConnectionWindowController noConnectionWindowController =
                    new NoConnectionWindowController(window, true);
                noConnectionWindowController.Promise.Done(callbackType =>
                {
                    if (callbackType == WindowCallbackType.Retry)
                    {
                        // A retry resolves nothing itself, so only the attempt that ends the chain
                        // resolves the promise.
                        Send();
                    }
                    else
                    {
                        callback();
                    }
                });
            });
        }
    }
}
