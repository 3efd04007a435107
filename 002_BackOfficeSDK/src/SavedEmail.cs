/*
 * One remembered email with its token; the local storage treats the email as the unique key.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class SavedEmail
    {
        [JsonProperty(PropertyName = "email")]
        public string email;
        [JsonProperty(PropertyName = "tk")]
        public string token;
    }
}
