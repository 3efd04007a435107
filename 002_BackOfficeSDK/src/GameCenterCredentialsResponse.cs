/*
 * Result of collecting Game Center credentials. Success carries credentials and a null error. Both
 * error kinds carry null credentials and the error text, and isNetworkError separates network
 * failures from all other failures.
 */
namespace BackOfficeSDK
{
    internal class GameCenterCredentialsResponse
    {
        public readonly GameCenterCredentials credentials;
        public readonly bool isNetworkError;
        public readonly string error;

        /// <summary>
        /// Only the factories below call this, so each response takes one of exactly three shapes.
        /// </summary>
        GameCenterCredentialsResponse(GameCenterCredentials credentials, string error, bool isNetworkError)
        {
            this.credentials = credentials;
            this.error = error;
            this.isNetworkError = isNetworkError;
        }

        public static GameCenterCredentialsResponse CreateNetworkErrorResponse(string error)
        {
            return new GameCenterCredentialsResponse(null, error, true);
        }

        public static GameCenterCredentialsResponse CreateErrorResponse(string error)
        {
            return new GameCenterCredentialsResponse(null, error, false);
        }

        public static GameCenterCredentialsResponse CreateSuccessfulResponse(GameCenterCredentials credentials)
        {
            return new GameCenterCredentialsResponse(credentials, null, false);
        }
    }
}
