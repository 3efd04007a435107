// Stand-in for the game server's teams methods (teams.*), kept in memory for the server's life: a
// player (known by the session that the login gave) creates a team and is its first member, joins
// an open team at once or leaves a join request with a team that asks for one, donates coins to
// the team, and searches teams: "" lists every team by power (the coins donated), "*recommend*"
// the open teams with room that the player is not in, "id:N" the team with that id, any other text
// the teams whose name holds it. A player is in one team at most; a team holds MaxMembers players.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public sealed partial class StandInGameServer
    {
        public const int MaxMembers = 30;

        private readonly Dictionary<string, int> _sessions = new Dictionary<string, int>();
        private readonly List<Team> _teams = new List<Team>();

        private sealed class Member
        {
            public int Id;
            public int JoinDate;
            public int Coins;
        }

        private sealed class Team
        {
            public int Id;
            public string Name;
            public int Creator;
            public int Avatar;
            public string Description;
            public int Type;
            public int MinLevel;
            public readonly List<Member> Members = new List<Member>();
            public readonly List<int> Requests = new List<int>();

            public int Coins
            {
                get { return Members.Sum(m => m.Coins); }
            }
        }

        private void RememberSession(string sid, int id)
        {
            _sessions[sid] = id;
        }

        // The player of the request's session; false, with the error to answer, when it has none.
        private bool SessionPlayer(string authorization, out int player, out object reply)
        {
            player = PlayerOf(authorization);
            reply = player != 0 ? null : Error("invalid session");
            return reply == null;
        }

        private bool TryTeams(string method, string authorization, string request, out object reply)
        {
            reply = null;
            if (!method.StartsWith("teams."))
            {
                return false;
            }

            int player;
            if (!SessionPlayer(authorization, out player, out reply))
            {
                return true;
            }

            JObject data = string.IsNullOrEmpty(request) ? new JObject() : JObject.Parse(request);
            Team mine = _teams.FirstOrDefault(t => t.Members.Any(m => m.Id == player));
            switch (method)
            {
                case "teams.my":
                    reply = Ok(mine == null ? null : Full(mine));
                    break;
                case "teams.create":
                    reply = Create(player, mine, data);
                    break;
                case "teams.find":
                    reply = Ok(Find(player, (string)data["teamName"] ?? "").Select(Summary).ToArray());
                    break;
                case "teams.join":
                case "teams.request":
                    reply = Join(player, mine, (int?)data["teamId"] ?? 0, method == "teams.join");
                    break;
                case "teams.donate":
                    reply = Donate(player, mine, (int?)data["cn"] ?? 0);
                    break;
                default:
                    reply = Error("unknown method " + method);
                    break;
            }
            return true;
        }

        private object Create(int player, Team mine, JObject data)
        {
            string name = ((string)data["name"] ?? "").Trim();
            if (mine != null)
            {
                return Error("already in a team");
            }
            if (name.Length == 0 || _teams.Any(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                return Error("team name is empty or taken");
            }

            var team = new Team
            {
                Id = _teams.Count + 1,
                Name = name,
                Creator = player,
                Avatar = (int?)data["aid"] ?? 0,
                Description = (string)data["d"] ?? "",
                Type = (int?)data["tt"] ?? 0,
                MinLevel = (int?)data["ml"] ?? 0
            };
            team.Members.Add(new Member { Id = player, JoinDate = Now() });
            _teams.Add(team);
            return Ok(new { });
        }

        private IEnumerable<Team> Find(int player, string text)
        {
            if (text.Length == 0)
            {
                return _teams.OrderByDescending(t => t.Coins);
            }
            if (text == "*recommend*")
            {
                return _teams.Where(t => t.Type == 0 && t.Members.Count < MaxMembers && t.Members.All(m => m.Id != player));
            }
            int id;
            if (text.StartsWith("id:") && int.TryParse(text.Substring(3), out id))
            {
                return _teams.Where(t => t.Id == id);
            }
            return _teams.Where(t => t.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        // Joining an open team lets the player in at once (true); asking a team that needs its
        // leader's approval leaves a request (also true). A full or unknown team, or a player who
        // is in a team, is refused.
        private object Join(int player, Team mine, int teamId, bool join)
        {
            Team team = _teams.FirstOrDefault(t => t.Id == teamId);
            if (team == null || mine != null)
            {
                return Error(team == null ? "no such team" : "already in a team");
            }
            if (team.Members.Count >= MaxMembers)
            {
                return Error("team is full");
            }
            if (join && team.Type == 0)
            {
                team.Members.Add(new Member { Id = player, JoinDate = Now() });
                team.Requests.Remove(player);
                return Ok(true);
            }
            if (!team.Requests.Contains(player))
            {
                team.Requests.Add(player);
            }
            return Ok(!join);
        }

        private object Donate(int player, Team mine, int coins)
        {
            if (mine == null || coins <= 0)
            {
                return Error(mine == null ? "not in a team" : "nothing donated");
            }
            mine.Members.First(m => m.Id == player).Coins += coins;
            return Ok(Full(mine));
        }

        private static object Summary(Team team)
        {
            return new
            {
                name = team.Name,
                tid = team.Id,
                ce = team.Creator,
                aid = team.Avatar,
                d = team.Description,
                lg = "",
                tt = team.Type,
                ml = team.MinLevel,
                pw = team.Coins,
                mc = team.Members.Count
            };
        }

        private static object Full(Team team)
        {
            return new
            {
                name = team.Name,
                tid = team.Id,
                ce = team.Creator,
                aid = team.Avatar,
                d = team.Description,
                lg = "",
                tt = team.Type,
                ml = team.MinLevel,
                mc = team.Members.Count,
                pw = team.Coins,
                cn = team.Coins,
                jr = team.Requests.Select(id => new { id = id }).ToArray(),
                members = team.Members.Select(m => new { id = m.Id, name = "", fb = "", level = 0, teamHelps = 0, teamJoinDate = m.JoinDate, teamCoins = m.Coins, teamStatus = m.Id == team.Creator ? "leader" : "member", on = false, rating = 0, aid = 0 }).ToArray()
            };
        }

        private static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        private static object Error(string message)
        {
            return new { status = "error", message = message, code = 0 };
        }
    }
}
