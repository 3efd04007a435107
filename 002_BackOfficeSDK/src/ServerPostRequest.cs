/*
 * A POST request to a back-office server whose body is the JSON of the given data.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    internal class ServerPostRequest<TReq, TResp> : ServerRequest<TResp>
    {
        private readonly TReq _postData;

        public ServerPostRequest(string url, TReq postData, string userAgent, ILogger logger) : base(url, userAgent, logger)
        {
            _postData = postData;
        }

        protected override string GetBody()
        {
            return JsonConvert.SerializeObject(_postData);
        }
    }
}
