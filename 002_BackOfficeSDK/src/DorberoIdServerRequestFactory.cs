/*
 * Creates GET and POST server requests. Every request gets the user agent string and the logger
 * that is current at the moment it is created.
 */
namespace BackOfficeSDK
{
    internal class DorberoIdServerRequestFactory : IServerRequestFactory
    {
        IServerRequest<TResp> IServerRequestFactory.CreateGetRequest<TResp>(string url)
        {
            return new ServerGetRequest<TResp>(url, DorberoIdConstants.GetUserAgentString(), DorberoIdDebug.currentLogger);
        }

        IServerRequest<TResp> IServerRequestFactory.CreatePostRequest<TReq, TResp>(string url, TReq postData)
        {
            return new ServerPostRequest<TReq, TResp>(url, postData, DorberoIdConstants.GetUserAgentString(), DorberoIdDebug.currentLogger);
        }
    }
}
