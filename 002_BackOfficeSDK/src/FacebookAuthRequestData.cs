/*
 * Login request body carrying a Facebook token plus application and platform ids. Locale is
 * omitted while null; the other three fields are always written.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class FacebookAuthRequestData
    {
        [JsonProperty(PropertyName = "fb")]
        public string facebookToken;
        [JsonProperty(PropertyName = "app")]
        public short applicationId;
        [JsonProperty(PropertyName = "p")]
        public byte platformId;
        [JsonProperty(PropertyName = "locale", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string locale;
    }
}
