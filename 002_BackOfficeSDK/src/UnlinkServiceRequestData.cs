/*
 * Body that names the service link to remove by id and type, alongside the "tk" token; all three
 * keys are always written.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class UnlinkServiceRequestData
    {
        [JsonProperty(PropertyName = "tk")]
        public string token;
        [JsonProperty(PropertyName = "id")]
        public string serviceId;
        [JsonProperty(PropertyName = "type")]
        public string type;
    }
}
