/*
 * Holds the single helper the plugin uses to test ResponseStatus values for success.
 */
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Utility methods for common types.
    /// </summary>
    public class CommonTypesUtil
    {
        /// <summary>
        /// Returns true if the status is one of the success statuses.
        /// </summary>
        /// <returns><c>true</c>, if the status is a success status, <c>false</c> otherwise.</returns>
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            // Success statuses are the positive enum values; zero and every negative value count
            // as failure.
            return status > 0;
        }
    }
}
