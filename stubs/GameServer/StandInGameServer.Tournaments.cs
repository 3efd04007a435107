// Stand-in for the game server's match-3 tournament (tournament.list_v2, tournament.score_v2,
// tournament.lb, tournament.finish): one tournament of the server's data (Tournaments.json beside this
// file, built into the stand-in: its type and its other players with their points) runs each server day,
// from the start of the day to the next, with the id "day-yyyy-MM-dd". A player's points add up in the day's
// tournament; the places are by points (the player after the others on equal points). The list gives the
// day's tournament, active, and each earlier one that the player scored in and has not finished, ended;
// finishing an ended one answers it once (then an error). With a data folder (GAME_DATA_DIR) the points and the
// finished tournaments are kept in its standin-tournaments.json, so that a later run of the player finds them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public sealed partial class StandInGameServer
    {
        private static readonly Lazy<JObject> Tournament = new Lazy<JObject>(() =>
        {
            using (var data = typeof(StandInGameServer).Assembly.GetManifestResourceStream("GameServer.Tournaments.json"))
                return JObject.Parse(new StreamReader(data).ReadToEnd());
        });

        // The player's points by tournament id, and the tournaments he finished.
        private Dictionary<int, Dictionary<string, int>> _tournamentScores;
        private HashSet<string> _finishedTournaments;

        private static string TournamentsFile()
        {
            string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            return string.IsNullOrEmpty(dir) ? null : Path.Combine(dir, "standin-tournaments.json");
        }

        private void KeepTournaments()
        {
            if (TournamentsFile() != null)
                File.WriteAllText(TournamentsFile(), new JObject { ["scores"] = JObject.FromObject(_tournamentScores), ["finished"] = new JArray(_finishedTournaments) }.ToString());
        }

        private bool TryTournaments(string method, string authorization, string request, out object reply)
        {
            reply = null;
            if (!method.StartsWith("tournament."))
            {
                return false;
            }
            int player;
            if (!SessionPlayer(authorization, out player, out reply))
            {
                return true;
            }
            JObject data = string.IsNullOrEmpty(request) ? new JObject() : JObject.Parse(request);
            if (_tournamentScores == null)
            {
                JObject kept = TournamentsFile() != null && File.Exists(TournamentsFile()) ? JObject.Parse(File.ReadAllText(TournamentsFile())) : new JObject();
                _tournamentScores = kept["scores"]?.ToObject<Dictionary<int, Dictionary<string, int>>>() ?? new Dictionary<int, Dictionary<string, int>>();
                _finishedTournaments = kept["finished"]?.ToObject<HashSet<string>>() ?? new HashSet<string>();
            }
            Dictionary<string, int> scores;
            if (!_tournamentScores.TryGetValue(player, out scores))
            {
                scores = new Dictionary<string, int>();
                _tournamentScores.Add(player, scores);
            }
            string today = TournamentId(Clock().UtcDateTime.Date);
            switch (method)
            {
                case "tournament.list_v2":
                    reply = Ok(TournamentsList(player, scores, today));
                    return true;
                case "tournament.score_v2":
                    int added = data["scores"] == null ? 0 : data["scores"].Sum(s => (int?)s["value"] ?? 0);
                    int score;
                    scores.TryGetValue(today, out score);
                    scores[today] = score + added;
                    KeepTournaments();
                    reply = Ok(TournamentsList(player, scores, today));
                    return true;
                case "tournament.lb":
                    var rows = Leaderboard(player, scores, today);
                    reply = Ok(new[] { new { id = today, type = (int)Tournament.Value["type"], totalCount = rows.Count, list = rows } });
                    return true;
                case "tournament.finish":
                    string id = (string)data["id"];
                    string key = player + "/" + id;
                    if (id == null || id == today || !scores.ContainsKey(id) || _finishedTournaments.Contains(key))
                    {
                        reply = Error("no tournament to finish");
                        return true;
                    }
                    _finishedTournaments.Add(key);
                    KeepTournaments();
                    reply = Ok(TournamentDto(player, scores, id, 1));
                    return true;
                default:
                    reply = Ok(null);
                    return true;
            }
        }

        private static string TournamentId(DateTime day)
        {
            return "day-" + day.ToString("yyyy-MM-dd");
        }

        private object[] TournamentsList(int player, Dictionary<string, int> scores, string today)
        {
            var list = new List<object> { TournamentDto(player, scores, today, 0) };
            foreach (string id in scores.Keys.Where(k => k != today && !_finishedTournaments.Contains(player + "/" + k)).OrderBy(k => k))
            {
                list.Add(TournamentDto(player, scores, id, 1));
            }
            return list.ToArray();
        }

        // The tournament as the game reads it (M3TournamentDTO's short names): its id, type, status
        // (0 active, 1 ended), the player's place and points, its end (Unix seconds).
        private object TournamentDto(int player, Dictionary<string, int> scores, string id, int status)
        {
            int score;
            scores.TryGetValue(id, out score);
            var mine = Leaderboard(player, scores, id).FirstOrDefault(r => (bool)r["mine"]);
            DateTime day = DateTime.ParseExact(id.Substring("day-".Length), "yyyy-MM-dd", null);
            long end = new DateTimeOffset(day.AddDays(1), TimeSpan.Zero).ToUnixTimeSeconds();
            return new { id = id, type = (int)Tournament.Value["type"], st = status, n = mine == null ? 0 : (int)mine["rank"], s = score, l = 0, k = id, et = end };
        }

        // The data's players and the player (once he has points), ranked by points.
        private static List<JObject> Leaderboard(int player, Dictionary<string, int> scores, string id)
        {
            var rows = Tournament.Value["players"].Select((p, i) => new JObject
            {
                ["id"] = "bot" + (i + 1), ["name"] = p["name"], ["score"] = p["score"], ["mine"] = false
            }).ToList();
            int score;
            if (scores.TryGetValue(id, out score) && score > 0)
            {
                rows.Add(new JObject { ["id"] = player.ToString(), ["name"] = "", ["score"] = score, ["mine"] = true });
            }
            rows = rows.OrderByDescending(r => (int)r["score"]).ThenBy(r => (bool)r["mine"]).ToList();
            for (int i = 0; i < rows.Count; i++)
            {
                rows[i]["rank"] = i + 1;
            }
            return rows;
        }
    }
}
