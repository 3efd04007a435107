// Stand-in for the PvP battle server (the WebSocket server that WSocket.WServer connects to at the
// webSocketUrl of GeneralSettings): a WebSocket server on a free port of 127.0.0.1. A connection is a
// player (its userId from the query); "connectToBattle" puts the player in the queue, and two players in
// the queue make a battle: each hears "connectedToBattle" with the battle's id, whether the move is its
// own (the first to ask moves first) and the opponent (id, rating as score). A game step ("gs") and a
// quit ("q") of a player go on to the opponent as they came. Start returns the URL that BATTLE_SERVER_URL
// takes; Stop closes it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BattleServerStandIn
{
    public sealed class StandInBattleServer : LoopbackStandIn.LoopbackHttpServer
    {
        private sealed class Player
        {
            public WebSocket Socket;
            public string Id;
            public int Rating;
            public Player Opponent;
            public readonly SemaphoreSlim Sending = new SemaphoreSlim(1, 1);
        }

        private readonly object _lock = new object();
        private readonly List<Player> _queue = new List<Player>();
        private int _battles;

        public string Start()
        {
            return "ws://127.0.0.1:" + Listen("battle server stand-in") + "/";
        }

        protected override void Answer(HttpListenerContext context)
        {
            if (!context.Request.IsWebSocketRequest)
            {
                context.Response.StatusCode = 400;
                context.Response.Close();
                return;
            }
            Task.Run(() => Play(context));
        }

        private async Task Play(HttpListenerContext context)
        {
            var player = new Player { Id = context.Request.QueryString["userId"] ?? "" };
            try
            {
                player.Socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
                var buffer = new byte[16384];
                while (player.Socket.State == WebSocketState.Open)
                {
                    var text = new StringBuilder();
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await player.Socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        if (result.MessageType == WebSocketMessageType.Close) return;
                        text.Append(Encoding.UTF8.GetString(buffer, 0, result.Count));
                    } while (!result.EndOfMessage);
                    await Hear(player, text.ToString());
                }
            }
            catch (Exception) { }
            finally
            {
                lock (_lock) _queue.Remove(player);
            }
        }

        private async Task Hear(Player player, string message)
        {
            JObject dto = JObject.Parse(message);
            string eid = (string)dto["eid"];
            if (eid == "connectToBattle")
            {
                player.Rating = (int?)dto["rating"] ?? 0;
                Player first = null;
                int battle = 0;
                lock (_lock)
                {
                    if (_queue.Count > 0)
                    {
                        first = _queue[0];
                        _queue.RemoveAt(0);
                        first.Opponent = player;
                        player.Opponent = first;
                        battle = ++_battles;
                    }
                    else _queue.Add(player);
                }
                if (first != null)
                {
                    await Send(first, Connected(battle, true, player));
                    await Send(player, Connected(battle, false, first));
                }
            }
            else if ((eid == "gs" || eid == "q") && player.Opponent != null)
            {
                await Send(player.Opponent, message);
            }
        }

        private static string Connected(int battle, bool isMyTurn, Player opponent)
        {
            return JsonConvert.SerializeObject(new
            {
                eid = "connectedToBattle",
                time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                id = battle,
                isMyTurn = isMyTurn,
                opponent = new { id = opponent.Id, score = opponent.Rating, name = "", level = "", fb = "", aid = 0 }
            });
        }

        private static async Task Send(Player to, string message)
        {
            await to.Sending.WaitAsync();
            try
            {
                await to.Socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text, true, CancellationToken.None);
            }
            finally { to.Sending.Release(); }
        }
    }
}
