/*
 * Logout body with a token, a device id, and an optional advertising id and locale. "all" is sent
 * only when true, because Ignore drops the false default, while "tk" and "id" are always written.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class LogOutRequestData
    {
        [JsonProperty(PropertyName = "tk")]
        public string token;
        [JsonProperty(PropertyName = "all", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool logOutFromAllDevices;
        [JsonProperty(PropertyName = "id")]
        public string deviceId;
        [JsonProperty(PropertyName = "adid", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string advertisingId;
        [JsonProperty(PropertyName = "locale", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string locale;
    }
}
