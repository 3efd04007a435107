/*
 * Public static entry point. Every call goes to one DorberoIdService, which is built lazily
 * through DorberoIdFactory on first use. Init pulls the application id and environment from
 * DorberoSettings. Show, the account getters and the link calls depend on that service having
 * finished initialising.
 */
using System;

namespace BackOfficeSDK
{
    public static class DorberoId
    {
        #region ---------- Properties ----------

        private static DorberoIdService Service
        {
            get
            {
                // The service is created on first access of any member below, including
                // IsInitialized, so even a status query builds it.
                if (_service == null)
                {
                    _service = CreateService();
                }
                return _service;
            }
        }

        public static bool IsInitialized
        {
            get { return Service.IsInitialized; }
        }

        public static Account CurrentAccount
        {
            get { return Service.Account; }
        }

        #endregion

        #region ---------- Private Fields ----------

        static DorberoIdService _service;

        #endregion

        #region ---------- Public Methods ----------

        public static string GetVersion()
        {
            return "1.3.2";
        }

        public static void Init(IDorberoIdInitializationListener initializationListener)
        {
            // Both values come from the settings asset rather than from the caller.
            short applicationId = DorberoSettings.Instance.ApplicationId;
            bool isProduction = DorberoSettings.Instance.IsProduction;
            Service.Init(applicationId, isProduction, initializationListener);
        }

        public static void Show(IDorberoIdOverlayListener overlayListener)
        {
            Service.Show(overlayListener);
        }

        public static void LinkFacebook(string facebookToken, Action<LinkServiceResult> resultCallback)
        {
            Service.LinkFacebook(facebookToken, resultCallback);
        }

        public static void LinkGooglePlay(string authCode, Action<LinkServiceResult> resultCallback)
        {
            Service.LinkGooglePlay(authCode, resultCallback);
        }

        public static bool SetLanguage(string languageCode)
        {
            // Returns whatever LocalizationManager reports for the code, without touching the
            // service.
            return LocalizationManager.Instance.UpdateLanguage(languageCode);
        }

        public static void SetLogger(ILogger logger)
        {
            // Passing null turns all SDK logging off, since DorberoIdDebug ignores messages while
            // no logger is set.
            DorberoIdDebug.currentLogger = logger;
        }

        private static DorberoIdService CreateService()
        {
            var factory = new DorberoIdFactory();
            return new DorberoIdService(factory);
        }

        #endregion

        #region ---------- Tests ----------

        internal static void OverrideService(DorberoIdService service)
        {
            // Replaces the lazily built service, so later calls go to the given instance. The lazy
            // getter only builds a service while this field is null.
            _service = service;
        }

        #endregion
    }
}
