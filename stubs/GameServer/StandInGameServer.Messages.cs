// Stand-in for the game server's friends' messages (gifts_v2.*), kept in memory for the server's
// life: a player (known by the session that the login gave) sends a gift, or a request for one, to
// other players by their account ids; "all" lists what waits for the player (senders, a Facebook
// friend's with its id and name, kind, amount); "accept" takes the gifts (or, with requests set, the
// requests) of the named senders off the list, so each is accepted once; the check counts the waiting
// requests and gifts.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public sealed partial class StandInGameServer
    {
        private readonly List<Message> _messages = new List<Message>();

        private sealed class Message
        {
            public int From;
            public int To;
            public int TypeId;
            public int Amount;
            public bool IsRequest;
            public long Date;
        }

        private int PlayerOf(string authorization)
        {
            int player;
            string sid = authorization.StartsWith("Session ") ? authorization.Substring("Session ".Length) : "";
            return _sessions.TryGetValue(sid, out player) ? player : 0;
        }

        private int CountMessages(string authorization, bool requests)
        {
            int player = PlayerOf(authorization);
            lock (_messages)
            {
                return _messages.Count(m => m.To == player && m.IsRequest == requests);
            }
        }

        private bool TryMessages(string method, string authorization, string request, out object reply)
        {
            reply = null;
            if (!method.StartsWith("gifts_v2."))
            {
                return false;
            }

            int player = PlayerOf(authorization);
            if (player == 0)
            {
                reply = Error("invalid session");
                return true;
            }

            JObject data = string.IsNullOrEmpty(request) ? new JObject() : JObject.Parse(request);
            bool requests = (bool?)data["requests"] ?? false;
            lock (_messages)
            {
                switch (method)
                {
                    case "gifts_v2.send":
                        foreach (var to in Ids(data["to"]))
                        {
                            _messages.Add(new Message
                            {
                                From = player,
                                To = to,
                                TypeId = (int?)data["typeId"] ?? 0,
                                Amount = (int?)data["amount"] ?? 0,
                                IsRequest = requests,
                                Date = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                            });
                        }
                        reply = Ok(true);
                        return true;
                    case "gifts_v2.all":
                    case "gifts_v2.list":
                        reply = Ok(_messages
                            .Where(m => m.To == player && (method == "gifts_v2.all" || m.IsRequest == requests))
                            .Select(m => new
                            {
                                user = m.From,
                                name = FriendName(FriendFbid(m.From)),
                                fbid = FriendFbid(m.From),
                                aid = m.From,
                                message = "",
                                typeId = m.TypeId,
                                amount = m.Amount,
                                isReq = m.IsRequest,
                                date = m.Date
                            }).ToArray());
                        return true;
                    case "gifts_v2.accept":
                        var from = Ids(data["from"]);
                        int taken = _messages.RemoveAll(m => m.To == player && m.IsRequest == requests && from.Contains(m.From));
                        reply = taken > 0 ? Ok(true) : Error("nothing to accept");
                        return true;
                    default:
                        reply = Error("unknown method");
                        return true;
                }
            }
        }

        private static List<int> Ids(JToken list)
        {
            var ids = new List<int>();
            if (list is JArray)
            {
                foreach (var id in list)
                {
                    int value;
                    if (int.TryParse((string)id, out value))
                    {
                        ids.Add(value);
                    }
                }
            }
            return ids;
        }
    }
}
