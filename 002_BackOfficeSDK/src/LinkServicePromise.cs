/*
 * Base for promises that attach a third-party login to the DorberoId account; subclasses supply
 * the two server requests, and callers call Send. Send chooses by account state. A registered
 * account gets the link request, and the returned service is added to the account. An unregistered
 * account gets the auth request, and a returned token switches the service to that registered
 * account. Every path resolves with a LinkServiceResult.
 */
namespace BackOfficeSDK
{
    internal abstract class LinkServicePromise : Promise<LinkServiceResult>
    {
        protected readonly DorberoIdService _dorberoIdService;

        public LinkServicePromise(DorberoIdService dorberoIdService)
        {
            _dorberoIdService = dorberoIdService;
        }

        protected abstract IServerRequest<UserServiceData> GetLinkRequest();
        protected abstract IServerRequest<ServiceAuthResponseData> GetAuthRequest();

        public void Send()
        {
            if (_dorberoIdService.IsInitialized)
            {
                if (_dorberoIdService.Account.IsRegistered)
                {
                    var request = GetLinkRequest();
                    request.Send().Done(OnLinkServiceRequestDone);
                }
                else
                {
                    var request = GetAuthRequest();
                    request.Send().Done(OnServiceAuthRequestDone);
                }
            }
            else
            {
                // Without initialization no request is sent, and the result is
                // DorberoIdInitRequired.
                Resolve(LinkServiceResult.CreateErrorResult(LinkServiceResultType.DorberoIdInitRequired));
            }
        }

        void OnLinkServiceRequestDone(ServerResponse<UserServiceData> response)
        {
            if (response.isError)
            {
                Resolve(LinkServiceResult.CreateErrorResult(response));
            }
            else
            {
                _dorberoIdService.AddServiceToAccount(response.data);
                Resolve(LinkServiceResult.CreateSuccessfulResult(_dorberoIdService.Account));
            }
        }

        void OnServiceAuthRequestDone(ServerResponse<ServiceAuthResponseData> response)
        {
            if (response.isError)
            {
                Resolve(LinkServiceResult.CreateErrorResult(response));
            }
            else if (response.data.token == null)
            {
                Resolve(LinkServiceResult.CreateErrorResult(LinkServiceResultType.ServiceNotLinkedToAnyAccount));
            }
            else
            {
                _dorberoIdService.UpdateRegisteredAccount(response.data);
                Resolve(LinkServiceResult.CreateSuccessfulResult(_dorberoIdService.Account));
            }
        }
    }
}
