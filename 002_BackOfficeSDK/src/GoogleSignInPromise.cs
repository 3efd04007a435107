/*
 * Promise filled in by GoogleSignInService. Each outcome resolves with a GoogleSignInResponse, so
 * the promise never rejects.
 */
namespace BackOfficeSDK
{
    internal class GoogleSignInPromise : Promise<GoogleSignInResponse>
    {
        public void SendToken(string token)
        {
            var response = GoogleSignInResponse.CreateSuccessfulResponse(token);
            Resolve(response);
        }

        public void SendNetworkError()
        {
            var response = GoogleSignInResponse.CreateNetworkErrorResponse();
            Resolve(response);
        }

        /// <summary>
        /// Cancellation produces the same error response as a failure, so callers cannot tell the
        /// two apart.
        /// </summary>
        public void SendCancelled()
        {
            var response = GoogleSignInResponse.CreateErrorResponse();
            Resolve(response);
        }

        public void SendError()
        {
            var response = GoogleSignInResponse.CreateErrorResponse();
            Resolve(response);
        }
    }
}
