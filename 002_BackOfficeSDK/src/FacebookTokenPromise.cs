/*
 * Callback handed to the Facebook login flow. Success, cancellation and failure all resolve the
 * promise with a matching FacebookTokenResponse, so it never rejects.
 */
namespace BackOfficeSDK
{
    internal class FacebookTokenPromise : Promise<FacebookTokenResponse>, IFacebookTokenCallback
    {
        public void SendToken(string token)
        {
            var response = FacebookTokenResponse.CreateSuccessfulResponse(token);
            Resolve(response);
        }

        public void SendCancelled()
        {
            var response = FacebookTokenResponse.CreateCancelledResponse();
            Resolve(response);
        }

        public void SendError()
        {
            var response = FacebookTokenResponse.CreateErrorResponse();
            Resolve(response);
        }
    }
}
