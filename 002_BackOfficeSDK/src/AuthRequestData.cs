/*
 * Request body for an email login, with application and platform ids, serialized by
 * Newtonsoft.Json under short names. Because of OptIn, only fields marked JsonProperty are
 * written.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class AuthRequestData
    {
        [JsonProperty(PropertyName = "email")]
        public string email;
        [JsonProperty(PropertyName = "app")]
        public short applicationId;
        [JsonProperty(PropertyName = "p")]
        public byte platformId;
        /// <summary>
        /// Ignore leaves locale, tk and ltk out of the JSON while they are null.
        /// </summary>
        [JsonProperty(PropertyName = "locale", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string locale;
        [JsonProperty(PropertyName = "tk", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string token;
        [JsonProperty(PropertyName = "ltk", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string linkToken;
    }
}
