/*
 * An error that a back-office server answers a request with: its code (DorberoIdConstants.ERROR_*)
 * and message.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    internal class ErrorData
    {
        [JsonProperty(PropertyName = "code")]
        public int code;
        [JsonProperty(PropertyName = "msg")]
        public string msg;
    }
}
