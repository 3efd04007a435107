/*
 * Payload naming the chat message to delete by id.
 */
using System;

namespace Teams
{
    [Serializable]
    public class ChatMessageDeleteData : JSONUtilityData
    {
        public int id;
    }
}
