/*
 * Startup request body with app and platform ids, a device id, and an optional advertising id,
 * locale and tokens. Null strings marked Ignore are omitted; for example, with no Google Play
 * token the "gp" key is absent.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class InitRequestData
    {
        [JsonProperty(PropertyName = "app")]
        public short applicationId;
        [JsonProperty(PropertyName = "p")]
        public byte platformId;
        [JsonProperty(PropertyName = "id")]
        public string deviceId;
        [JsonProperty(PropertyName = "adid", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string advertisingId;
        [JsonProperty(PropertyName = "locale", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string locale;
        [JsonProperty(PropertyName = "tk", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string token;
        [JsonProperty(PropertyName = "gp", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string googlePlayToken;
        [JsonProperty(PropertyName = "gc", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string gameCenterToken;
        /// <summary>
        /// Written even when false because it has no Ignore setting, so the server always receives
        /// "f".
        /// </summary>
        [JsonProperty(PropertyName = "f")]
        public bool forceReturn;
    }
}
