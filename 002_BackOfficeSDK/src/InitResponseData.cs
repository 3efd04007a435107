/*
 * User response extended with the registration flag read from "on".
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class InitResponseData : UserResponseData
    {
        [JsonProperty(PropertyName = "on")]
        public bool isRegistered;
    }
}
