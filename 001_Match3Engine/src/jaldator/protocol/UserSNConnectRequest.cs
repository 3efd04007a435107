/*
 * Protobuf message that links a social-network account to a user in a session. It names the
 * network as a nested SNType message and the account by its id string on that network. All four
 * fields are required.
 */
using System;
using ProtoBuf;

namespace jaldator.protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserSNConnectRequest")]
  public class UserSNConnectRequest : global::ProtoBuf.IExtensible
  {
    private long _sessionId;
    private int _userId;
    private SNType _connectedSNType;
    private string _connectedSNUserId;
    private IExtension extensionObject;
    
    public UserSNConnectRequest() {

    }
    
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

    /// <summary>
    /// A nested message, so the enum sits one level down on the wire: this field's bytes hold
    /// SNType's own field 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"connectedSNType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SNType connectedSNType
    {
      get { return _connectedSNType; }
      set { _connectedSNType = value; }
    }

    /// <summary>
    /// Any string is accepted and sent as given, as length-prefixed UTF-8.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"connectedSNUserId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string connectedSNUserId
    {
      get { return _connectedSNUserId; }
      set { _connectedSNUserId = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
