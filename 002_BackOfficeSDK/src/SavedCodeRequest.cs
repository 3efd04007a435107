/*
 * Pending code request kept by the local storage: a request id and email, plus a link type and
 * link token that are omitted from the JSON while null.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class SavedCodeRequest
    {
        [JsonProperty(PropertyName = "req")]
        public string requestId;
        [JsonProperty(PropertyName = "email")]
        public string email;
        [JsonProperty(PropertyName = "ltype", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string linkType;
        [JsonProperty(PropertyName = "ltk", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string linkToken;
    }
}
