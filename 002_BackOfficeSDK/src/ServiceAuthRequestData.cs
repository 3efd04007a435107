/*
 * Login body for a service auth code with application and platform ids. Only locale is dropped
 * while null; the code is written even if it is null.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class ServiceAuthRequestData
    {
        [JsonProperty(PropertyName = "code")]
        public string code;
        [JsonProperty(PropertyName = "app")]
        public short applicationId;
        [JsonProperty(PropertyName = "p")]
        public byte platformId;
        [JsonProperty(PropertyName = "locale", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string locale;
    }
}
