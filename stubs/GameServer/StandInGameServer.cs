// Stand-in for the game's server (the one that GameServerAPI posts to at <base>/v2/<method>): an HTTP
// server on a free port of 127.0.0.1 that answers each method in the server's envelope
// {"status":"ok","data":...} with a plain working answer. A login gives an account id (one for each
// credential it is given) and a new session; a check gives the server time and the count of friends'
// messages waiting; the running special events and their calendar are those of its data (StandInGameServer.Events.cs), the day's
// challenges those of StandInGameServer.Challenges.cs; the match-3 tournament that of StandInGameServer.Tournaments.cs;
// the special offers those of its data (StandInGameServer.Offers.cs), the ad units those of Advertising.json, the push
// notifications' rewards by token those of PNRewards.json, a Facebook player's friends those of StandInGameServer.Friends.cs;
// each player's saves are kept (StandInGameServer.Saves.cs); other lists are empty; a purchase is verified only when the store's stand-in was paid for its order
// (StandInStore.IsPaidOrder: the order id of the deposit's receipt). Any other method answers ok with no
// data, and any other path 404. Start returns the base URL that GAME_SERVER_URL takes; Stop closes it.
// The server's clock is this machine's, moved on by GAME_SERVER_DAYS days (read at each answer), so that
// a run can stand on a later day.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace GameServerStandIn
{
    public sealed partial class StandInGameServer : LoopbackStandIn.LoopbackHttpServer
    {
        private const string MethodPrefix = "/v2/";
        private static readonly object[] Empty = new object[0];

        private readonly Dictionary<string, int> _accounts = new Dictionary<string, int>();
        public string Start()
        {
            return "http://127.0.0.1:" + Listen("game server stand-in") + "/";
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

            string request = new System.IO.StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            object reply = Reply(path.Substring(MethodPrefix.Length), context.Request.Headers["Authorization"] ?? "", request);
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private object Reply(string method, string authorization, string request)
        {
            switch (method)
            {
                case "link.login":
                    return Ok(Login(authorization));
                case "state.check_v2":
                    return Ok(new
                    {
                        payments = Empty,
                        requests = CountMessages(authorization, true),
                        gifts = CountMessages(authorization, false),
                        ts = Clock().ToUnixTimeMilliseconds(),
                        m3Tournaments = Empty
                    });
                case "purchase.verification":
                    return IsPaidDeposit(request) ? Ok(new { test = false }) : new { status = "error", message = "purchase not verified", code = 0 };
                case "offers.list":
                    return Ok(new { segments = Empty, list = SpecialOffers(), offers = Empty, products = Empty });
                case "invitations":
                    return Ok(new { list = Empty });
                case "ifriends.list":
                    return Ok(new { newIds = Empty, list = Friends(authorization) });
                case "advertising":
                    return Ok(DataList("Advertising.json"));
                case "events.calendar":
                    return Ok(Calendar());
                case "pnrewards":
                    return Ok(DataList("PNRewards.json"));
                case "events.list.authorize":
                    return Ok(RunningEvents());
                case "challenges.list":
                    return Ok(DaysChallenges());
                default:
                    object saves;
                    if (TrySaves(method, authorization, request, out saves)) return saves;
                    object teams;
                    if (TryTeams(method, authorization, request, out teams)) return teams;
                    object tournaments;
                    if (TryTournaments(method, authorization, request, out tournaments)) return tournaments;
                    object messages;
                    if (TryMessages(method, authorization, request, out messages)) return messages;
                    return Ok(null);
            }
        }

        // The account of a credential ("Device <id>", "Facebook <token>") stays the same for the
        // server's life; each login opens a new session.
        private object Login(string authorization)
        {
            int id;
            if (!_accounts.TryGetValue(authorization, out id))
            {
                id = _accounts.Count + 1;
                _accounts.Add(authorization, id);
                if (authorization.StartsWith("Facebook ")) SendFriendsGifts(id);
            }
            string sid = Guid.NewGuid().ToString("N");
            RememberSession(sid, id);
            return new { id = id.ToString(), sid = sid, country = "", ab = Empty };
        }

        private static DateTimeOffset Clock()
        {
            int days;
            int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_DAYS"), out days);
            return DateTimeOffset.UtcNow.AddDays(days);
        }

        // The deposit's receipt ({"json": the purchase, "signature"}) names an order that the store was paid for.
        private static bool IsPaidDeposit(string request)
        {
            try
            {
                var receipt = Newtonsoft.Json.Linq.JObject.Parse((string)Newtonsoft.Json.Linq.JObject.Parse(request)["receipt"]);
                var purchase = Newtonsoft.Json.Linq.JObject.Parse((string)receipt["json"]);
                return UnityEngine.Purchasing.StandInStore.IsPaidOrder((string)purchase["orderId"]);
            }
            catch (Exception) { return false; }
        }

        private static object Ok(object data)
        {
            return new { status = "ok", data = data };
        }
    }
}
