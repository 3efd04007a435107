/*
 * Payload for editing a chat message; ExtendedDataMember sends its fields under the keys id, text
 * and type.
 */
using GameDevWare.Serialization;

namespace Teams
{
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<ChatMessageEditData>))]
    public class ChatMessageEditData : JSONUtilityData
    {
        [ExtendedDataMember("id")]
        public int messageId;
        
        [ExtendedDataMember("text")]
        public string messageText;

        [ExtendedDataMember("type")]
        public string messageType;
    }
}
