/*
 * Result of a Google sign-in. Both failure kinds set isError, and only a network failure also sets
 * isNetworkError. On success both flags are false and the token holds the server auth code.
 */
namespace BackOfficeSDK
{
    internal class GoogleSignInResponse
    {
        public readonly string token;
        public readonly bool isError;
        public readonly bool isNetworkError;

        /// <summary>
        /// The token stays null in both error cases.
        /// </summary>
        GoogleSignInResponse(bool isNetworkError)
        {
            isError = true;
            this.isNetworkError = isNetworkError;
        }

        GoogleSignInResponse(string token)
        {
            this.token = token;
        }

        public static GoogleSignInResponse CreateErrorResponse()
        {
            return new GoogleSignInResponse(false);
        }

        public static GoogleSignInResponse CreateNetworkErrorResponse()
        {
            return new GoogleSignInResponse(true);
        }

        public static GoogleSignInResponse CreateSuccessfulResponse(string token)
        {
            return new GoogleSignInResponse(token);
        }
    }
}
