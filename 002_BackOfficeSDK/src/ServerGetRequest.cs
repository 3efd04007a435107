/*
 * A GET request to a back-office server.
 */
namespace BackOfficeSDK
{
    internal class ServerGetRequest<TResp> : ServerRequest<TResp>
    {
        public ServerGetRequest(string url, string userAgent, ILogger logger) : base(url, userAgent, logger)
        {
        }

        protected override string GetBody()
        {
            return null;
        }
    }
}
