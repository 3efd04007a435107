/*
 * A promise of a Google Sign-In response that starts sign-in as soon as it is built and resolves
 * once. A network error opens a cancelable no-connection window, where Retry signs in again and
 * Close resolves with the failed response. While each attempt is pending, the canvas overlay
 * button is shown and wired to cancel it. Unlike the Facebook controller, this also happens in the
 * editor.
 */
namespace BackOfficeSDK
{
    internal class GoogleSignInRequestController: Promise<GoogleSignInResponse>
    {
        private readonly IWindowManager _windowManager;
        private readonly IGoogleSignInService _googleSignInService;

        public GoogleSignInRequestController(IWindowManager windowManager, IGoogleSignInService googleSignInService)
        {
            _windowManager = windowManager;
            _googleSignInService = googleSignInService;

            Send();
        }

        private void Send()
        {
            GoogleSignInPromise promise = _googleSignInService.Login();
            promise.Done(response =>
            {
                // Only isNetworkError leads to the retry window, and every other response,
                // cancelled or not, resolves at once.
                if (response.isNetworkError)
                {
                    // The failed response is kept so the caller still receives it after Close.
                    OpenNoConnectionWindow(() => Resolve(response));
                }
                else
                {
                    Resolve(response);
                }
            });

            ICanvasWindow canvas = _windowManager.Canvas;
            canvas.UpdateOverlayButtonVisibility(true);
            // The overlay button cancels only the current attempt. Its handler is removed when
            // that attempt completes, so retries do not pile up handlers.
            canvas.OverlayButtonClickEvent += promise.SendCancelled;
            promise.Done(() =>
            {
                canvas.UpdateOverlayButtonVisibility(false);
                canvas.OverlayButtonClickEvent -= promise.SendCancelled;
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
                        // A retry resolves nothing itself, so the promise resolves once, from the
                        // attempt that ends the chain.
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
