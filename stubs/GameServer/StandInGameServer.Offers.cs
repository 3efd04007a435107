// Stand-in for the game server's list of the special offers (offers.list): the offers of the server's
// data (SpecialOffers.json beside this file, built into the stand-in), each lasting its lastsSeconds from
// the server's start (its endTime in Unix seconds), with no segments.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public sealed partial class StandInGameServer
    {
        private static readonly Lazy<JArray> Offers = new Lazy<JArray>(() => DataList("SpecialOffers.json"));

        private readonly long _startedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        private JToken[] SpecialOffers()
        {
            return Offers.Value.Select(o =>
            {
                var offer = (JObject)o.DeepClone();
                offer["endTime"] = _startedAt + (long)offer["lastsSeconds"];
                return (JToken)offer;
            }).ToArray();
        }
    }
}
