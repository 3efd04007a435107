/*
 * Link body for Game Center with a token, display name and signatures. Without OptIn every public
 * field is written, and "pid" is dropped while null.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    class LinkGameCenterRequestData
    {
        [JsonProperty(PropertyName = "tk")]
        public string token;
        [JsonProperty(PropertyName = "name")]
        public string displayName;
        [JsonProperty(PropertyName = "tid")]
        public GameCenterSignature teamPlayerSignature;
        [JsonProperty(PropertyName = "pid", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public GameCenterSignature playerSignatureDeprecated;
    }
}
