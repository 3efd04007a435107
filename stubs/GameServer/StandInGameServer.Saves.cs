// Stand-in for the game server's keeping of each player's saves: state.save keeps the state that the
// player pushes and answers its version (the server's time in milliseconds, each version higher than the
// last), or the mismatch error (code 100) when the push's `previous` is not the current version (0: none);
// state.load answers the player's saves with their version, or no state when there are none. A
// player's saves are kept under the credential that the player's account logged in with ("Device <id>",
// "Facebook <token>"), so a Facebook player finds them on any device. With the GAME_SERVER_SAVES setting
// (a file's path) they are kept in that file, read at each load and save, which the runs of the player
// share (also at once); otherwise in memory for the server's life.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public sealed partial class StandInGameServer
    {
        private JObject _saves;

        private bool TrySaves(string method, string authorization, string request, out object reply)
        {
            reply = null;
            if (method != "state.load" && method != "state.save")
            {
                return false;
            }

            int player = PlayerOf(authorization);
            string credential = _accounts.FirstOrDefault(a => a.Value == player).Key;
            if (credential == null)
            {
                reply = Error("invalid session");
                return true;
            }

            string file = Environment.GetEnvironmentVariable("GAME_SERVER_SAVES");
            if (_saves == null || !string.IsNullOrEmpty(file))
                _saves = !string.IsNullOrEmpty(file) && File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
            var saved = (JObject)_saves[credential];
            long now = Clock().ToUnixTimeMilliseconds();
            if (method == "state.load")
            {
                reply = Ok(new { id = player.ToString(), state = saved == null ? null : saved["state"], date = saved == null ? 0 : (long)saved["date"], ts = now });
                return true;
            }

            if ((long?)JObject.Parse(request)["previous"] != (saved == null ? 0 : (long)saved["date"]))
            {
                reply = new { status = "error", message = "the saves changed since", code = 100 };
                return true;
            }
            long date = Math.Max(now, saved == null ? 0 : (long)saved["date"] + 1);
            _saves[credential] = new JObject { ["date"] = date, ["state"] = JObject.Parse(request)["state"] };
            if (!string.IsNullOrEmpty(file))
                File.WriteAllText(file, _saves.ToString());
            reply = Ok(new { date = date });
            return true;
        }
    }
}
