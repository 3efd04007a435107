// Stand-in for GameDevWare.Serialization's MsgPack: writes a value to a stream as MessagePack and reads
// it back, through the context's serializers.
using System.IO;
using GameDevWare.Serialization.MessagePack;

namespace GameDevWare.Serialization
{
    public static class MsgPack
    {
        public static void Serialize<T>(T objectToSerialize, Stream msgPackOutput, SerializationContext context = null)
        {
            var writer = new MsgPackWriter(msgPackOutput, context);
            writer.WriteValue(objectToSerialize, typeof(T));
            writer.Flush();
        }

        public static T Deserialize<T>(Stream msgPackInput, SerializationContext context = null)
        {
            return Json.ReadRoot<T>(new MsgPackReader(msgPackInput, context));
        }
    }
}
