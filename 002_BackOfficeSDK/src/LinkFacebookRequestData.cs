/*
 * Body pairing the "tk" token with the Facebook token; both keys are always written because
 * neither has Ignore.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class LinkFacebookRequestData
    {
        [JsonProperty(PropertyName = "tk")]
        public string token;
        [JsonProperty(PropertyName = "fb")]
        public string facebookToken;
    }
}
