/*
 * Defines the user data the server returns: a base response with id, token, email, an application
 * list and linked services, plus the nested link and application records. InitResponseData and
 * ServiceAuthResponseData extend the base class.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    class UserResponseData
    {
        [JsonProperty(PropertyName = "id")]
        public long id;
        [JsonProperty(PropertyName = "app")]
        public short applicationId;
        [JsonProperty(PropertyName = "tk")]
        public string token;
        [JsonProperty(PropertyName = "email")]
        public string email;
        [JsonProperty(PropertyName = "apps")]
        public UserApplicationData[] applications;
        /// <summary>
        /// Links arrive as a List and applications as an array; either stays null when its key is
        /// absent from the JSON.
        /// </summary>
        [JsonProperty(PropertyName = "links")]
        public List<UserServiceData> links;
        [JsonProperty(PropertyName = "c")]
        public bool cached;
    }

    /// <summary>
    /// Serializable lets Unity's serializer handle this type too, while OptIn keeps Newtonsoft
    /// limited to the JsonProperty fields.
    /// </summary>
    [System.Serializable]
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    class UserServiceData
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "id")]
        public string id;
        [Newtonsoft.Json.JsonProperty(PropertyName = "type")]
        public string type;
        [Newtonsoft.Json.JsonProperty(PropertyName = "name")]
        public string userName;
        [Newtonsoft.Json.JsonProperty(PropertyName = "iid")]
        public string internalId;
    }

    [System.Serializable]
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    class UserApplicationData
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "id")]
        public short id;
        [Newtonsoft.Json.JsonProperty(PropertyName = "title")]
        public string title;
        /// <summary>
        /// Unlike the byte platform id in the request bodies, this one is read as a string.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "platformId")]
        public string platformId;
        [Newtonsoft.Json.JsonProperty(PropertyName = "on")]
        public bool isRegistered;
        [Newtonsoft.Json.JsonProperty(PropertyName = "ico")]
        public string iconUrl;
    }
}
