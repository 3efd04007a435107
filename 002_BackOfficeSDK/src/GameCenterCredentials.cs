/*
 * Game Center login payload for the backend. OptIn serializes only attributed fields, under the
 * short keys name, tid and pid.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    internal class GameCenterCredentials
    {
        [JsonProperty(PropertyName = "name")]
        public string displayName;

        [JsonProperty(PropertyName = "tid")] // teamPlayerID
        public GameCenterSignature teamPlayerSignature;

        /// <summary>
        /// Ignore drops pid from the JSON when this signature is null.
        /// </summary>
        [JsonProperty(PropertyName = "pid", DefaultValueHandling = DefaultValueHandling.Ignore)] // playerID
        public GameCenterSignature playerSignatureDeprecated;
    }
}
