/*
 * Builds the POST requests for the identity backend without sending them; callers call Send on
 * what is returned. Each public method fills a request data object and appends a fixed "v1/..."
 * path directly to the base URL, so the base must end with '/'. For example, a base of "api/"
 * gives "api/v1/init". It then hands both to the factory. The shared state is the application id,
 * factory and base URL from construction, plus a session token from SetToken. That token is copied
 * into a request body when the body is built. Device id, advertising id and locale come from
 * NativeManager and platform id from BackOffice, read fresh on every call.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    internal class DorberoIdServer
    {
        /// <summary>
        /// Cap on the locale string; "en-US" (5 chars) passes unchanged, while a 20-char locale
        /// keeps its first 16 chars.
        /// </summary>
        private const int LOCALE_MAX_LENGTH = 16;

        private readonly string _baseUrl;
        private readonly short _applicationId;
        private readonly IServerRequestFactory _factory;

        /// <summary>
        /// Null until SetToken; requests built before that carry a null token.
        /// </summary>
        private string _token;

        public DorberoIdServer(string baseUrl, short applicationId, IServerRequestFactory factory)
        {
            _baseUrl = baseUrl;
            _applicationId = applicationId;
            _factory = factory;
        }

        /// <summary>
        /// Only affects requests built afterwards, because each builder reads the field when it
        /// fills its body.
        /// </summary>
        public void SetToken(string token)
        {
            _token = token;
        }

        /// <summary>
        /// The only request that reports device and advertising ids along with the session token;
        /// forceReturn is passed through as given.
        /// </summary>
        public IServerRequest<InitResponseData> Init(bool forceReturn)
        {
            var requestData = new InitRequestData();
            requestData.applicationId = _applicationId;
            requestData.platformId = GetPlatformId();
            requestData.deviceId = GetDeviceId();
            requestData.advertisingId = GetAdvertiseId();
            requestData.locale = GetLocale();
            requestData.token = _token;
            requestData.forceReturn = forceReturn;

            return _factory.CreatePostRequest<InitRequestData, InitResponseData>(_baseUrl + "v1/init", requestData);
        }

        /// <summary>
        /// The Facebook token goes into linkToken, sent alongside the email and the current session
        /// token.
        /// </summary>
        public IServerRequest<AuthResponseData> Auth(string email, string linkFacebookToken)
        {
            var requestData = new AuthRequestData();
            requestData.email = email;
            requestData.applicationId = _applicationId;
            requestData.platformId = GetPlatformId();
            requestData.locale = GetLocale();
            requestData.token = _token;
            requestData.linkToken = linkFacebookToken;

            return _factory.CreatePostRequest<AuthRequestData, AuthResponseData>(_baseUrl + "v1/auth", requestData);
        }

        /// <summary>
        /// Carries only the request id and the numeric code, with no session token or application
        /// id.
        /// </summary>
        public IServerRequest<UserResponseData> SubmitCode(string requestId, uint code)
        {
            var requestData = new SubmitCodeRequestData();
            requestData.requestId = requestId;
            requestData.code = code;

            return _factory.CreatePostRequest<SubmitCodeRequestData, UserResponseData>(_baseUrl + "v1/code", requestData);
        }

        /// <summary>
        /// Uses the token argument, not the stored session token.
        /// </summary>
        public IServerRequest<UserResponseData> GetMyUser(string token, bool forceReturn)
        {
            var requestData = new UserRequestData();
            requestData.token = token;
            requestData.forceReturn = forceReturn;

            return _factory.CreatePostRequest<UserRequestData, UserResponseData>(_baseUrl + "v1/me", requestData);
        }

        /// <summary>
        /// Facebook linking uses its own body type with a facebookToken field. The Apple, Google
        /// and Google Play links all share LinkServiceRequestData and put the provider token in
        /// code.
        /// </summary>
        public IServerRequest<UserServiceData> LinkFacebook(string facebookToken)
        {
            var requestData = new LinkFacebookRequestData();
            requestData.token = _token;
            requestData.facebookToken = facebookToken;

            return _factory.CreatePostRequest<LinkFacebookRequestData, UserServiceData>(_baseUrl + "v1/facebook-link", requestData);
        }

        public IServerRequest<UserServiceData> LinkApple(string appleToken)
        {
            var requestData = new LinkServiceRequestData();
            requestData.token = _token;
            requestData.code = appleToken;

            return _factory.CreatePostRequest<LinkServiceRequestData, UserServiceData>(_baseUrl + "v1/apple-link", requestData);
        }

        public IServerRequest<UserServiceData> LinkGoogle(string googleToken)
        {
            var requestData = new LinkServiceRequestData();
            requestData.token = _token;
            requestData.code = googleToken;

            return _factory.CreatePostRequest<LinkServiceRequestData, UserServiceData>(_baseUrl + "v1/google-link", requestData);
        }

        /// <summary>
        /// Copies the three credential fields into the body; a null credentials argument throws
        /// here.
        /// </summary>
        public IServerRequest<UserServiceData> LinkGameCenter(GameCenterCredentials credentials)
        {
            var requestData = new LinkGameCenterRequestData();
            requestData.token = _token;
            requestData.displayName = credentials.displayName;
            requestData.teamPlayerSignature = credentials.teamPlayerSignature;
            requestData.playerSignatureDeprecated = credentials.playerSignatureDeprecated;

            return _factory.CreatePostRequest<LinkGameCenterRequestData, UserServiceData>(_baseUrl + "v1/gamecenter-link", requestData);
        }

        public IServerRequest<UserServiceData> LinkGooglePlay(string googleToken)
        {
            var requestData = new LinkServiceRequestData();
            requestData.token = _token;
            requestData.code = googleToken;

            return _factory.CreatePostRequest<LinkServiceRequestData, UserServiceData>(_baseUrl + "v1/googleplay-link", requestData);
        }

        /// <summary>
        /// The response type is object, so no typed data is read back.
        /// </summary>
        public IServerRequest<object> UnlinkService(string serviceId, string type)
        {
            var requestData = new UnlinkServiceRequestData();
            requestData.token = _token;
            requestData.serviceId = serviceId;
            requestData.type = type;

            return _factory.CreatePostRequest<UnlinkServiceRequestData, object>(_baseUrl + "v1/service-unlink", requestData);
        }

        /// <summary>
        /// Provider sign-ins send no session token. They identify the user by provider token,
        /// application, platform and locale.
        /// </summary>
        public IServerRequest<ServiceAuthResponseData> FacebookAuth(string facebookToken)
        {
            var requestData = new FacebookAuthRequestData();
            requestData.facebookToken = facebookToken;
            requestData.applicationId = _applicationId;
            requestData.platformId = GetPlatformId();
            requestData.locale = GetLocale();

            return _factory.CreatePostRequest<FacebookAuthRequestData, ServiceAuthResponseData>(_baseUrl + "v1/facebook", requestData);
        }

        public IServerRequest<ServiceAuthResponseData> AppleAuth(string appleToken)
        {
            var requestData = new ServiceAuthRequestData();
            requestData.code = appleToken;
            requestData.applicationId = _applicationId;
            requestData.platformId = GetPlatformId();
            requestData.locale = GetLocale();

            return _factory.CreatePostRequest<ServiceAuthRequestData, ServiceAuthResponseData>(_baseUrl + "v1/apple", requestData);
        }

        public IServerRequest<ServiceAuthResponseData> GoogleAuth(string googleToken)
        {
            var requestData = new ServiceAuthRequestData();
            requestData.code = googleToken;
            requestData.applicationId = _applicationId;
            requestData.platformId = GetPlatformId();
            requestData.locale = GetLocale();

            return _factory.CreatePostRequest<ServiceAuthRequestData, ServiceAuthResponseData>(_baseUrl + "v1/google", requestData);
        }

        public IServerRequest<ServiceAuthResponseData> GameCenterAuth(GameCenterCredentials credentials)
        {
            var requestData = new GameCenterAuthRequestData();
            requestData.displayName = credentials.displayName;
            requestData.teamPlayerSignature = credentials.teamPlayerSignature;
            requestData.playerSignatureDeprecated = credentials.playerSignatureDeprecated;
            requestData.applicationId = _applicationId;
            requestData.platformId = GetPlatformId();
            requestData.locale = GetLocale();

            return _factory.CreatePostRequest<GameCenterAuthRequestData, ServiceAuthResponseData>(_baseUrl + "v1/gamecenter", requestData);
        }

        public IServerRequest<ServiceAuthResponseData> GooglePlayAuth(string googleToken)
        {
            var requestData = new ServiceAuthRequestData();
            requestData.code = googleToken;
            requestData.applicationId = _applicationId;
            requestData.platformId = GetPlatformId();
            requestData.locale = GetLocale();

            return _factory.CreatePostRequest<ServiceAuthRequestData, ServiceAuthResponseData>(_baseUrl + "v1/googleplay", requestData);
        }

        /// <summary>
        /// Sends device and advertising ids so the server can tell which device is logging out,
        /// with the flag choosing one device or all.
        /// </summary>
        public IServerRequest<LogOutResponseData> LogOut(bool logOutFromAllDevices)
        {
            var requestData = new LogOutRequestData();
            requestData.token = _token;
            requestData.logOutFromAllDevices = logOutFromAllDevices;
            requestData.deviceId = GetDeviceId();
            requestData.advertisingId = GetAdvertiseId();
            requestData.locale = GetLocale();

            return _factory.CreatePostRequest<LogOutRequestData, LogOutResponseData>(_baseUrl + "v1/logout", requestData);
        }

        private string GetDeviceId()
        {
            return NativeManager.GetDeviceId();
        }

        private string GetAdvertiseId()
        {
            return NativeManager.GetAdvertiseId();
        }

        private string GetLocale()
        {
            var locale = NativeManager.GetLocale();

            // A null locale passes through unchanged; only over-long strings are cut.
            if (locale != null && locale.Length > LOCALE_MAX_LENGTH)
            {
                locale = locale.Substring(0, LOCALE_MAX_LENGTH);
            }

            return locale;
        }

        private byte GetPlatformId()
        {
            return BackOffice.GetPlatformId();
        }
    }
}
