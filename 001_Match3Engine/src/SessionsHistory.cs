/*
 * Holds a session id and save time, which the serializer named in TypeSerializer writes under the
 * JSON names webLastSid and webLastSave.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(SessionsHistorySerializer))]
public class SessionsHistory
{
    [ExtendedDataMember("webLastSid", serializationOptions: DataMemberSerializationOptions.AggregateMember)]
    public string WebGLLastSessionId { get; set; }

    [ExtendedDataMember("webLastSave", serializationOptions: DataMemberSerializationOptions.AggregateMember)]
    public int WebGLLastSaveTime { get; set; }

    public void Update()
    {        
    }
}
