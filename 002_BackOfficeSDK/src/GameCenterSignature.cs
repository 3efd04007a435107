/*
 * One Game Center identity signature as sent to the backend. OptIn limits the JSON to these five
 * fields, under the short keys id, key, sign, salt and ts.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    internal class GameCenterSignature
    {
        [JsonProperty(PropertyName = "id")]
        public string playerId;

        [JsonProperty(PropertyName = "key")]
        public string publicKey;

        [JsonProperty(PropertyName = "sign")]
        public string signature;

        [JsonProperty(PropertyName = "salt")]
        public string salt;

        [JsonProperty(PropertyName = "ts")]
        public ulong timestamp;
    }
}
