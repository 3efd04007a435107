/*
 * User response extended with the link token read from "ltk".
 */
namespace BackOfficeSDK
{
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    class ServiceAuthResponseData : UserResponseData
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "ltk")]
        public string linkToken;
    }
}
