/*
 * What DorberoIdLocalStorage keeps in its encrypted file: the current account, the remembered e-mail
 * accounts and a code request still waiting for its code.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    internal struct DorberoIdLocalData
    {
        [JsonProperty(PropertyName = "account")]
        public InternalAccount account;
        [JsonProperty(PropertyName = "emails")]
        public List<SavedEmail> savedEmails;
        [JsonProperty(PropertyName = "code")]
        public SavedCodeRequest codeRequest;
    }
}
