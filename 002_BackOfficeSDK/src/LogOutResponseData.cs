/*
 * Response to a logout, carrying a recovery token, an id and a token under short JSON keys.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class LogOutResponseData
    {
        [JsonProperty(PropertyName = "rtk")]
        public string recoveryToken;
        [JsonProperty(PropertyName = "id")]
        public long id;
        [JsonProperty(PropertyName = "tk")]
        public string token;
    }
}
