// Stand-in for the game server's list of the running special events (events.list.authorize): the events
// of the server's data (SpecialEvents.json beside this file, built into the stand-in), each with its
// start and end in Unix milliseconds (0: open on that side); a list gives those running when asked.
// GAME_SERVER_EVENT_END ("id:seconds,id:seconds", Unix seconds) gives the events named there that end.
// The calendar (events.calendar) gives each day of the server's month with the events that run on it.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public sealed partial class StandInGameServer
    {
        private static readonly Lazy<JArray> Events = new Lazy<JArray>(() => DataList("SpecialEvents.json"));

        // A list of the server's data, built into the stand-in from the file of that name beside this one.
        private static JArray DataList(string file)
        {
            using (var data = typeof(StandInGameServer).Assembly.GetManifestResourceStream("GameServer." + file))
                return JArray.Parse(new StreamReader(data).ReadToEnd());
        }

        private static JToken[] RunningEvents()
        {
            long now = Clock().ToUnixTimeMilliseconds();
            return Events.Value.Select(WithSetEnd).Where(e => (long)e["start"] <= now && ((long)e["end"] == 0 || now < (long)e["end"])).ToArray();
        }

        private static object[] Calendar()
        {
            DateTime now = Clock().UtcDateTime;
            var first = new DateTimeOffset(now.Year, now.Month, 1, 0, 0, 0, TimeSpan.Zero);
            return Enumerable.Range(0, DateTime.DaysInMonth(now.Year, now.Month)).Select(i => first.AddDays(i)).Select(day => (object)new
            {
                date = day.ToString("yyyy-MM-dd"), dayOfWeek = day.DayOfWeek.ToString(), dayOfWeekN = (int)day.DayOfWeek,
                events = Events.Value.Select(WithSetEnd)
                    .Where(e => (long)e["start"] < day.AddDays(1).ToUnixTimeMilliseconds() && ((long)e["end"] == 0 || day.ToUnixTimeMilliseconds() < (long)e["end"]))
                    .Select(e => new { id = (string)e["id"], gStartTime = (long)e["start"], gEndtime = (long)e["end"] }).ToArray()
            }).ToArray();
        }

        private static JToken WithSetEnd(JToken e)
        {
            string ends = Environment.GetEnvironmentVariable("GAME_SERVER_EVENT_END") ?? "";
            foreach (var end in ends.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split(':')))
            {
                long seconds;
                if (end.Length == 2 && end[0].Trim() == (string)e["id"] && long.TryParse(end[1], out seconds))
                {
                    e = e.DeepClone();
                    e["end"] = seconds * 1000;
                }
            }
            return e;
        }
    }
}
