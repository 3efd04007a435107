// Stand-in for the game server's list of the day's challenges (challenges.list): the challenges of the
// server's data (DailyChallenges.json beside this file, built into the stand-in), each running from the
// start of the server's day to the start of the next ("start" and "end" as yyyy-MM-dd).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public sealed partial class StandInGameServer
    {
        private static readonly Lazy<JArray> Challenges = new Lazy<JArray>(() => DataList("DailyChallenges.json"));

        private static JToken[] DaysChallenges()
        {
            DateTime day = Clock().UtcDateTime.Date;
            return Challenges.Value.Select(c =>
            {
                var challenge = (JObject)c.DeepClone();
                challenge["start"] = day.ToString("yyyy-MM-dd");
                challenge["end"] = day.AddDays(1).ToString("yyyy-MM-dd");
                return (JToken)challenge;
            }).ToArray();
        }
    }
}
