/*
 * Mirrors the Facebook variant, but passes one Google Play auth code to both Server.LinkGooglePlay
 * and Server.GooglePlayAuth, which supply the link and auth requests for the overrides that the
 * base class declares.
 */
namespace BackOfficeSDK
{
    class LinkGooglePlayPromise : LinkServicePromise
    {
        readonly string _authCode;

        public LinkGooglePlayPromise(DorberoIdService dorberoIdService, string authCode) : base(dorberoIdService)
        {
            _authCode = authCode;
        }

        protected override IServerRequest<UserServiceData> GetLinkRequest()
        {
            return _dorberoIdService.Server.LinkGooglePlay(_authCode);
        }

        protected override IServerRequest<ServiceAuthResponseData> GetAuthRequest()
        {
            return _dorberoIdService.Server.GooglePlayAuth(_authCode);
        }
    }
}
