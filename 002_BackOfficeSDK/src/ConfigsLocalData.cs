/*
 * What ConfigsLocalStorage keeps in its encrypted file: the game version of the last fetch, the A/B
 * test, the default configs and their sync marks.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    internal struct ConfigsLocalData
    {
        [JsonProperty(PropertyName = "v")]
        public string appVersion;
        [JsonProperty(PropertyName = "ab")]
        public AbData ab;
        [JsonProperty(PropertyName = "abs")]
        public ulong abSync;
        [JsonProperty(PropertyName = "configs")]
        public Dictionary<string, JToken> configs;
        [JsonProperty(PropertyName = "cs")]
        public ulong configsSync;
    }
}
