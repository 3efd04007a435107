/*
 * Body sending the "tk" token and the "f" flag, which is written even when false.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class UserRequestData
    {
        [JsonProperty(PropertyName = "tk")]
        public string token;
        [JsonProperty(PropertyName = "f")]
        public bool forceReturn;
    }
}
