/*
 * Game Center login body with a display name and signatures. The class lacks OptIn, so all public
 * fields are serialized, which here is the same set because each field has a JsonProperty.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    class GameCenterAuthRequestData
    {
        [JsonProperty(PropertyName = "app")]
        public short applicationId;
        [JsonProperty(PropertyName = "p")]
        public byte platformId;
        [JsonProperty(PropertyName = "locale", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string locale;
        [JsonProperty(PropertyName = "name")]
        public string displayName;
        [JsonProperty(PropertyName = "tid")]
        public GameCenterSignature teamPlayerSignature;
        /// <summary>
        /// pid is left out of the JSON while null.
        /// </summary>
        [JsonProperty(PropertyName = "pid", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public GameCenterSignature playerSignatureDeprecated;
    }
}
