/*
 * Chat message as returned by the server; ExtendedDataMember maps the short wire keys to readable
 * fields.
 */
using System;
using GameDevWare.Serialization;

namespace Teams.Network
{
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<ChatMessageResponseData>))]
    public class ChatMessageResponseData : JSONUtilityData
    {
        [ExtendedDataMember("id")]
        public int messageId;

        [ExtendedDataMember("t")]
        public long messageTime;

        [ExtendedDataMember("s")]
        public string messageSubject;

        [ExtendedDataMember("m")]
        public string messageBody;

        [ExtendedDataMember("uid")]
        public int userID;
    }

    /// <summary>
    /// A batch of messages with lastMessageTime, which matches the field of the same name in
    /// ChatCheckNewMessageRequestData.
    /// </summary>
    [Serializable]
    public class ChatMessagesResponseData : JSONUtilityData
    {
        public ChatMessageResponseData[] messages;
        public long lastMessageTime;
    }
}
