// Stand-in for the back-office servers that the SDK (002_BackOfficeSDK) talks to: the Dorbero ID server
// (id.example / id-test.example, POST /v1/...) and the remote configs server (ab-config.example,
// POST /). It listens on 127.0.0.1 on a free port; the BACKOFFICE_URL setting, set to the URL that
// Start returns, points the SDK at it. Accounts, linked services and configs are kept in memory and
// go with Stop. Every answer is {"data": ...}, or {"error": {"code": ..., "msg": ...}} when the request
// is refused. The configs server runs no A/B tests: it always tells the SDK to keep its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace BackOfficeServerStandIn
{
    public class BackOfficeServer
    {
        private const int CONFIG_FLAG_KEEP = 1;

        private readonly object _lock = new object();
        private readonly DorberoIdAccounts _accounts = new DorberoIdAccounts();
        private readonly Dictionary<string, JToken> _configs = new Dictionary<string, JToken>();
        private readonly Dictionary<string, ulong> _configVersions = new Dictionary<string, ulong>();
        private ulong _configsSync;
        private HttpListener _listener;

        // Starts listening and returns the base URL (ending in '/') to set BACKOFFICE_URL to.
        public string Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string url = "http://127.0.0.1:" + port + "/";
            _listener = new HttpListener();
            _listener.Prefixes.Add(url);
            _listener.Start();
            var listener = _listener;
            Task.Run(() => Listen(listener));
            Console.WriteLine("back-office server: listening at " + url);
            return url;
        }

        public void Stop()
        {
            if (_listener == null) return;
            _listener.Close();
            _listener = null;
        }

        // Sets a remote config that the next fetches hand out.
        public void SetConfig(string key, object value)
        {
            lock (_lock)
            {
                _configsSync++;
                _configs[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                _configVersions[key] = _configsSync;
            }
        }

        private async Task Listen(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            int status = 200;
            JObject answer;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                JObject request = string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body);
                string path = context.Request.Url.AbsolutePath;
                lock (_lock)
                {
                    JToken data = path == "/" ? FetchConfigs(request) : _accounts.Handle(path, request);
                    answer = data == null ? null : new JObject { ["data"] = data };
                }
                if (answer == null) status = 404;
            }
            catch (ClientErrorException e)
            {
                answer = new JObject { ["error"] = new JObject { ["code"] = e.Code, ["msg"] = e.Message } };
            }
            catch (Exception e)
            {
                status = 400;
                answer = new JObject { ["msg"] = e.Message };
            }

            byte[] bytes = Encoding.UTF8.GetBytes(answer == null ? "{}" : answer.ToString(Newtonsoft.Json.Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        // The configs changed since the client's sync mark (all of them when the mark is unknown here).
        private JToken FetchConfigs(JObject request)
        {
            ulong clientSync = (ulong?)request["c"] ?? 0;
            bool all = clientSync > _configsSync;
            var configs = new JObject();
            foreach (var config in _configs.Where(c => all || _configVersions[c.Key] > clientSync))
                configs[config.Key] = config.Value.DeepClone();

            return new JObject
            {
                ["$"] = (ulong?)request["$"] ?? 0,
                ["f"] = CONFIG_FLAG_KEEP,
                ["c"] = _configsSync,
                ["configs"] = configs
            };
        }
    }
}
