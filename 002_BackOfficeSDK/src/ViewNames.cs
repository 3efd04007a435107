/*
 * Constant names for the overlay's views: the canvas, header, loading, connection and error
 * screens, and the account windows. Only the string values exist at run time, so anything that
 * matches views by these keys depends on the values, not on the constant names.
 */
namespace BackOfficeSDK
{
    internal class ViewNames
    {
        #region ---------- Constants ----------

        public const string CANVAS = "Canvas";
        public const string HEADER = "Header";
        
        public const string LOADING_SCREEN = "LoadingScreen";
        public const string NO_CONNECTION = "NoConnection";
        public const string ERROR_WINDOW = "ErrorWindow";

        public const string CODE_ENTERING = "CodeEntering";
        public const string CONNECTED_ACCOUNT = "ConnectedAccount";
        public const string EMAIL_OR_FB_CONNECTION = "EmailOfFbConnection";
        public const string SETTINGS = "Settings";
        public const string LOGIN_WITH_EMAIL = "LoginWithEmail";
        public const string MAIN_WINDOW = "MainWindow";
        public const string SIGN_OUT = "SignOut";
        public const string SUCCESSFUL_CONNECTION = "SuccessfulConnection";

        #endregion
    }
}
