/*
 * Parses a platform error string of the form code;description and classifies two codes as network
 * failures.
 */
namespace GCIdentityPlugin
{
    public class GCIdentityError
    {
        #region ---------- Constants ----------

        private const long ERROR_CODE_NETWORK_CONNECTION_LOST = -1005;
        private const long ERROR_CODE_NOT_CONNECTED_TO_INTERNET = -1009;

        #endregion

        #region ---------- Public Fields ----------

        public readonly long code;
        public readonly string description;

        #endregion

        #region ---------- #ctor ----------

        public GCIdentityError(string errorString)
        {
            var errorArr = errorString.Split(';');
            // Without a semicolon, the whole string is the description and code stays 0. A
            // non-numeric code also leaves 0, since TryParse writes 0 on failure. Only the second
            // field is kept, so "-1009;offline;x" gives code -1009, description "offline", and
            // IsNetworkError returns true.
            if (errorArr.Length > 1)
            {
                long.TryParse(errorArr[0], out code);
                description = errorArr[1];
            }
            else
            {
                description = errorString;
            }
        }

        #endregion
        
        #region ---------- Public Methods ----------

        public bool IsNetworkError()
        {
            switch (code)
            {
                case ERROR_CODE_NETWORK_CONNECTION_LOST:
                case ERROR_CODE_NOT_CONNECTED_TO_INTERNET:
                    return true;
            }

            return false;
        }

        #endregion
    }
}
