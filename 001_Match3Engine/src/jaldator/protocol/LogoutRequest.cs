/*
 * Protobuf logout message whose only fields are the required session id and user id, numbered 1
 * and 2.
 */
using System;
using ProtoBuf;

namespace jaldator.protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LogoutRequest")]
  public class LogoutRequest : global::ProtoBuf.IExtensible
  {
    private long _sessionId;
    private int _userId;
    private IExtension extensionObject;
    
    public LogoutRequest() {}
    
    /// <summary>
    /// Both ids are always written because they are required, even when a value is 0. A session id
    /// of 0 costs two bytes: the tag plus the value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sessionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long sessionId
    {
      get { return _sessionId; }
      set { _sessionId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int userId
    {
      get { return _userId; }
      set { _userId = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
