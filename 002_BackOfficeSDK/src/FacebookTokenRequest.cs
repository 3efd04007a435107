/*
 * Passes a fresh promise to the overlay listener and returns it. The promise stays pending until
 * the listener calls one of its Send methods.
 */
namespace BackOfficeSDK
{
    internal class FacebookTokenRequest
    {
        private readonly IDorberoIdOverlayListener _overlayListener;

        public FacebookTokenRequest(IDorberoIdOverlayListener overlayListener)
        {
            _overlayListener = overlayListener;
        }

        public FacebookTokenPromise Send()
        {
            var promise = new FacebookTokenPromise();
            _overlayListener.OnFacebookLoginRequired(promise);
            return promise;
        }
    }
}
