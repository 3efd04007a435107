// Stand-in for Sellador's analytics server (the one that SelladorAnalytics posts to at <SERVER_PATH><Method>,
// with its access token in the query): an HTTP server on a free port of 127.0.0.1. An account's creation
// (CreateAccount, SocialLogin, OnUserSNConnect) gives a new account and access token in the SDK's envelope
// {"success":true,"response":{"token":{...}}}; any other method is taken, and logged with its body, when
// its access token is one the server gave, else it answers the SDK's invalid token error (403). Start
// returns the method path that SELLADOR_URL takes; Stop closes it.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace SelladorServerStandIn
{
    public sealed class StandInSelladorServer : LoopbackStandIn.LoopbackHttpServer
    {
        private const string MethodPrefix = "/method/";

        private readonly ConcurrentDictionary<string, string> _tokens = new ConcurrentDictionary<string, string>();

        public string Start()
        {
            return "http://127.0.0.1:" + Listen("Sellador stand-in") + MethodPrefix;
        }

        protected override void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (context.Request.HttpMethod != "POST" || !path.StartsWith(MethodPrefix))
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            string method = path.Substring(MethodPrefix.Length);
            string request = new System.IO.StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Reply(method, context.Request.QueryString["access_token"] ?? "", request)));
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private object Reply(string method, string accessToken, string request)
        {
            string userId;
            if (method == "CreateAccount" || method == "SocialLogin" || method == "OnUserSNConnect")
            {
                userId = (_tokens.Count + 1).ToString();
                string token = Guid.NewGuid().ToString("N");
                _tokens[token] = userId;
                Console.WriteLine("Sellador stand-in: " + method + " account " + userId);
                return new { success = true, response = new { token = new { access_token = token, user_id = userId, snUserId = "sn" + userId } } };
            }
            if (!_tokens.TryGetValue(accessToken, out userId))
                return new { success = false, error = new { error_code = 403, error_msg = "invalid access token" } };
            Console.WriteLine("Sellador stand-in: " + method + " from " + userId + " " + request);
            return new { success = true };
        }
    }
}
