// Stand-in for the back-office servers that the SDK (002_BackOfficeSDK) talks to: the Dorbero ID server
// (id.example / id-test.example, POST /v1/...) and the remote configs server (ab-config.example,
// POST /). It listens on 127.0.0.1 on a free port; the BACKOFFICE_URL setting, set to the URL that
// Start returns, points the SDK at it. Accounts, linked services and configs are kept in memory, as
// long as the object is. Every answer is {"data": ...}, or {"error": {"code": ..., "msg": ...}} when the request
// is refused. The configs server runs at most one A/B test (SetAbTest): a client that is in none of
// its groups is put in the next group in turn and gets the test's data; one that sends its group of the
// test (or anything when there is no test) is told to keep what it has.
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
        private JObject _abTest;
        private int _abNextGroup;
        private ulong _abSync;
        private HttpListener _listener;
        private int _port;

        // Starts listening and returns the base URL (ending in '/') to set BACKOFFICE_URL to. Started
        // again after Stop, it listens at the same address, with what it kept.
        public string Start()
        {
            if (_port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                _port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            string url = "http://127.0.0.1:" + _port + "/";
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

        // A back-office application that the accounts' app lists name (besides the apps they signed in from).
        public void AddApplication(short id, string title, string platformId)
        {
            lock (_lock) _accounts.AddApplication(id, title, platformId);
        }

        // Starts an A/B test: each group's values take the place of the default configs for its players.
        public void SetAbTest(int id, string key, params Dictionary<string, object>[] groupValues)
        {
            lock (_lock)
            {
                _abSync++;
                _abNextGroup = 0;
                _abTest = new JObject
                {
                    ["id"] = id,
                    ["key"] = key,
                    ["groups"] = new JArray(groupValues.Select(v => JObject.FromObject(v)))
                };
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

            var answer = new JObject
            {
                ["$"] = (ulong?)request["$"] ?? 0,
                ["f"] = CONFIG_FLAG_KEEP,
                ["c"] = _configsSync,
                ["configs"] = configs
            };

            // A client is in the test when it sends a group with the test's sync mark; group ids are 1 and up.
            var groups = (JArray)_abTest?["groups"];
            bool inTest = request["ab"] != null && (ulong?)request["$"] == _abSync;
            if (groups != null && !inTest)
            {
                int groupId = ++_abNextGroup;
                if (_abNextGroup == groups.Count) _abNextGroup = 0;
                answer["$"] = _abSync;
                answer["f"] = 0;
                answer["ab"] = new JObject
                {
                    ["id"] = _abTest["id"],
                    ["key"] = _abTest["key"],
                    ["gid"] = groupId,
                    ["g"] = ((char)('A' + groupId - 1)).ToString(),
                    ["u"] = 0,
                    ["v"] = groups[groupId - 1].DeepClone()
                };
            }
            return answer;
        }
    }
}
