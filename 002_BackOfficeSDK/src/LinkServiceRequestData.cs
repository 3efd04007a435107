/*
 * Generic link body that sends "tk" and "code"; both are written even when null.
 */
namespace BackOfficeSDK
{
    class LinkServiceRequestData
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "tk")]
        public string token;
        [Newtonsoft.Json.JsonProperty(PropertyName = "code")]
        public string code;
    }
}
