/*
 * Sends the request id together with a numeric code. Because the code is a uint, a code typed as
 * 0042 is sent as 42.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class SubmitCodeRequestData
    {
        [JsonProperty(PropertyName = "req")]
        public string requestId;
        [JsonProperty(PropertyName = "code")]
        public uint code;
    }
}
