/*
 * Result of a Facebook token request. A cancellation is also an error: both cases set isError, and
 * only cancellation sets isCancelled. Success sets both flags false.
 */
namespace BackOfficeSDK
{
    internal class FacebookTokenResponse
    {
        public readonly string token;
        public readonly bool isError;
        public readonly bool isCancelled;

        /// <summary>
        /// The token is left null in both non-success cases.
        /// </summary>
        FacebookTokenResponse(bool isCancelled)
        {
            isError = true;
            this.isCancelled = isCancelled;
        }

        FacebookTokenResponse(string token)
        {
            this.token = token;
        }

        public static FacebookTokenResponse CreateErrorResponse()
        {
            return new FacebookTokenResponse(false);
        }

        public static FacebookTokenResponse CreateCancelledResponse()
        {
            return new FacebookTokenResponse(true);
        }

        public static FacebookTokenResponse CreateSuccessfulResponse(string token)
        {
            return new FacebookTokenResponse(token);
        }
    }
}
