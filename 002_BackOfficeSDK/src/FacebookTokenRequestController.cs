/*
 * A promise of a Facebook token response that sends the request as soon as it is built. A failure
 * that was not a user cancel opens the no-connection window, where Retry sends again and Close
 * resolves with the failed response. Outside the editor, the canvas overlay button is shown while
 * each attempt is pending and cancels it when clicked.
 */
using UnityEngine;

namespace BackOfficeSDK
{
    internal class FacebookTokenRequestController: Promise<FacebookTokenResponse>
    {
        private readonly IWindowManager _windowManager;
        private readonly FacebookTokenRequest _request;

        public FacebookTokenRequestController(IWindowManager windowManager, FacebookTokenRequest request)
        {
            _windowManager = windowManager;
            _request = request;

            // Sending from the constructor means the request is running before the caller attaches
            // Done.
            Send();
        }

        private void Send()
        {
            FacebookTokenPromise promise = _request.Send();
            promise.Done(response =>
            {
                // A cancelled response resolves at once, without offering a retry.
                if (response.isError && !response.isCancelled)
                {
                    // The failed response is kept in the closure so the caller still receives it
                    // after Close.
                    OpenNoConnectionWindow(() => Resolve(response));
                }
                else
                {
                    Resolve(response);
                }
            });

            // In the editor no overlay button is shown, so the attempt cannot be cancelled from
            // the canvas there.
            if (!Application.isEditor)
            {
                ICanvasWindow canvas = _windowManager.Canvas;
                canvas.UpdateOverlayButtonVisibility(true);
                canvas.OverlayButtonClickEvent += promise.SendCancelled;
                // Each attempt removes its own cancel handler when it completes, so retries do not
                // stack handlers on the canvas event.
                promise.Done(() =>
                {
                    canvas.UpdateOverlayButtonVisibility(false);
                    canvas.OverlayButtonClickEvent -= promise.SendCancelled;
                });
            }
        }

        private void OpenNoConnectionWindow(System.Action callback)
        {
            _windowManager.LoadWindow<INoConnectionWindow>("NoConnection").Done(window =>
            {
                NoConnectionWindowController noConnectionWindowController = new NoConnectionWindowController(window, true);
                noConnectionWindowController.Promise.Done(callbackType =>
                {
                    if (callbackType == WindowCallbackType.Retry)
                    {
                        // A retry resolves nothing itself, so the promise is resolved once, by
                        // whichever attempt ends the chain.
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
