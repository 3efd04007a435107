/*
 * Makes the GET and POST requests that DorberoIdServer sends.
 */
namespace BackOfficeSDK
{
    internal interface IServerRequestFactory
    {
        IServerRequest<TResp> CreateGetRequest<TResp>(string url);

        IServerRequest<TResp> CreatePostRequest<TReq, TResp>(string url, TReq postData);
    }
}
