/*
 * Specializes LinkServicePromise for Facebook by supplying both the link request and the auth
 * request. Both are obtained from the service's Server using the one Facebook token given to the
 * constructor.
 */
namespace BackOfficeSDK
{
    class LinkFacebookPromise : LinkServicePromise
    {
        readonly string _facebookToken;

        public LinkFacebookPromise(DorberoIdService dorberoIdService, string facebookToken) :
            base(dorberoIdService)
        {
            _facebookToken = facebookToken;
        }

        protected override IServerRequest<UserServiceData> GetLinkRequest()
        {
            return _dorberoIdService.Server.LinkFacebook(_facebookToken);
        }

        protected override IServerRequest<ServiceAuthResponseData> GetAuthRequest()
        {
            return _dorberoIdService.Server.FacebookAuth(_facebookToken);
        }
    }
}
