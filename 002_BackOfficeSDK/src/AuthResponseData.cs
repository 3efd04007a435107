/*
 * Response body holding only the request id that the server returns under "req".
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class AuthResponseData
    {
        [JsonProperty(PropertyName = "req")]
        public string requestId;
    }
}
