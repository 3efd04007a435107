/*
 * Result of one Game Center identity signature request. Success has a signature and a null error.
 * The two error factories set a null signature plus the error text, and mark whether the failure
 * was a network one.
 */
namespace BackOfficeSDK
{
    internal class GameCenterIdentityResponse
    {
        public readonly GameCenterSignature signature;
        public readonly bool isNetworkError;
        public readonly string error;

        /// <summary>
        /// All callers pass through the three factories below, so the signature and the error are
        /// never both set.
        /// </summary>
        GameCenterIdentityResponse(GameCenterSignature signature, string error, bool isNetworkError)
        {
            this.signature = signature;
            this.error = error;
            this.isNetworkError = isNetworkError;
        }

        public static GameCenterIdentityResponse CreateNetworkErrorResponse(string error)
        {
            return new GameCenterIdentityResponse(null, error, true);
        }

        public static GameCenterIdentityResponse CreateErrorResponse(string error)
        {
            return new GameCenterIdentityResponse(null, error, false);
        }

        public static GameCenterIdentityResponse CreateSuccessfulResponse(GameCenterSignature signature)
        {
            return new GameCenterIdentityResponse(signature, null, false);
        }
    }
}
