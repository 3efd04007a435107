/*
 * One sign-in service (Facebook, Google, Play Games, Game Center, Apple) in the overlay: gets its
 * token (null when the player gave none), makes the server's auth, link and unlink requests for it,
 * and signs out of it.
 */
namespace BackOfficeSDK
{
    internal interface ILoginServiceController
    {
        string GetServiceType();

        IPromise<string> GetLinkToken();

        IServerRequest<ServiceAuthResponseData> Auth(string linkToken);

        IServerRequest<UserServiceData> LinkService(string linkToken);

        IServerRequest<object> UnlinkService(string id);

        void SignOut();
    }
}
