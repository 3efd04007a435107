/*
 * Chat message payload whose two fields start empty rather than null.
 */
using System;

namespace Teams.Network
{
    [Serializable]
    public class ChatMessageRequestData : JSONUtilityData
    {
        public string subject = string.Empty;
        public string text = string.Empty;
    }
}
