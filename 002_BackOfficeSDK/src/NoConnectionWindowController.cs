/*
 * Shows a no-connection window and turns its two buttons into a single result. Promise resolves
 * with Retry or Close after the window has been closed. The cancelable flag is passed on to the
 * window, and every request controller in this code passes true.
 */
namespace BackOfficeSDK
{
    internal class NoConnectionWindowController
    {
        public IPromise<WindowCallbackType> Promise => _promise;
        
        private readonly INoConnectionWindow _noConnectionWindow;
        private readonly Promise<WindowCallbackType> _promise = new Promise<WindowCallbackType>();

        public NoConnectionWindowController(INoConnectionWindow noConnectionWindow, bool cancelable)
        {
            _noConnectionWindow = noConnectionWindow;
            _noConnectionWindow.Open();
            // Every caller in this code passes true.
            _noConnectionWindow.SetCancelable(cancelable);
            _noConnectionWindow.RetryButtonClickEvent += OnRetryButtonClick;
            _noConnectionWindow.CloseButtonClickEvent += OnCloseButtonClick;
        }

        private void OnRetryButtonClick()
        {
            CloseWindow();
            // The window closes before the promise resolves, so a retry that fails again can open
            // a fresh no-connection window.
            _promise.Resolve(WindowCallbackType.Retry);
        }

        private void OnCloseButtonClick()
        {
            CloseWindow();
            _promise.Resolve(WindowCallbackType.Close);
        }

        private void CloseWindow()
        {
            // Both handlers are removed together, so once one button has fired, neither can
            // resolve the promise a second time.
            _noConnectionWindow.RetryButtonClickEvent -= OnRetryButtonClick;
            _noConnectionWindow.CloseButtonClickEvent -= OnCloseButtonClick;
            _noConnectionWindow.Close();
        }
    }
}
