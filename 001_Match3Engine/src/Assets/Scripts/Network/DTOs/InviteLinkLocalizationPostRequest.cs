/*
 * Request body that carries a list of localized text elements, each with text, id, key and locale
 * fields.
 */
using System.Collections.Generic;
using System;

namespace Assets.Scripts.Network.DTOs
{
    public class InviteLinkLocalizationPostRequest
    {
        public List<LocalizationTextElement> list;

        [Serializable]
        public class LocalizationTextElement
        {
            public string text;
            public string id;
            public string key;
            public string local;
        }
    }
}
