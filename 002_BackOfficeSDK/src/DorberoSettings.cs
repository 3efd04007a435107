/*
 * The SDK's settings asset (Resources/DorberoSettings): the game's back-office application id, the
 * production or test servers, and which sign-in services the overlay offers on each platform.
 */
using UnityEngine;

namespace BackOfficeSDK
{
    public class DorberoSettings : ScriptableObject
    {
        private const string RESOURCE_PATH = "DorberoSettings";

        private static DorberoSettings _instance;

        public static DorberoSettings Instance
        {
            get
            {
                // Resources.Load gives null when no asset is at Resources/DorberoSettings.
                // _instance then stays null, and every later read tries the load again.
                if (_instance == null)
                {
                    _instance = Resources.Load<DorberoSettings>(RESOURCE_PATH);
                }
                return _instance;
            }
        }

        /// <summary>
        /// This is a short, like the applicationId that IDorberoIdFactory.CreateServer takes
        /// together with the production flag.
        /// </summary>
        [SerializeField] private short _applicationId;
        [SerializeField] private bool _isProduction;
        [SerializeField] private string _googleClientId;
        [SerializeField] private bool _isGoogleAuthAndroidEnabled;
        /// <summary>
        /// Google sign-in has one switch for Android and one for iOS. Play Games and Apple each
        /// have one switch of their own.
        /// </summary>
        [SerializeField] private bool _isGoogleAuthIosEnabled;
        [SerializeField] private bool _isGooglePlayAuthEnabled;
        [SerializeField] private bool _isAppleAuthEnabled;

        public short ApplicationId => _applicationId;
        public bool IsProduction => _isProduction;
        public string GoogleClientId => _googleClientId;
        public bool IsGoogleAuthAndroidEnabled => _isGoogleAuthAndroidEnabled;
        public bool IsGoogleAuthIosEnabled => _isGoogleAuthIosEnabled;
        public bool IsGooglePlayAuthEnabled => _isGooglePlayAuthEnabled;
        public bool IsAppleAuthEnabled => _isAppleAuthEnabled;
    }
}
