/*
 * Holds the outcome of one Apple sign-in attempt. It is either a token on success or a set error
 * flag, and it can only be built through the two static factories.
 */
namespace BackOfficeSDK
{
    internal class AppleSignInResponse
    {
        public readonly string token;
        public readonly bool isError;

        /// <summary>
        /// The error case sets isError and leaves token null.
        /// </summary>
        AppleSignInResponse()
        {
            isError = true;
        }

        AppleSignInResponse(string token)
        {
            this.token = token;
        }

        public static AppleSignInResponse CreateErrorResponse()
        {
            return new AppleSignInResponse();
        }

        public static AppleSignInResponse CreateSuccessfulResponse(string token)
        {
            return new AppleSignInResponse(token);
        }
    }
}
