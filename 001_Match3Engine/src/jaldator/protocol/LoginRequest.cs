/*
 * Protobuf login message with the same first four fields as the account-creation request (network
 * kind, network user id, client platform and version) but no language code.
 */
using System;
using ProtoBuf;

namespace jaldator.protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoginRequest")]
  public class LoginRequest : global::ProtoBuf.IExtensible
  {
    private SNType _snType;
    private string _snUserId;
    private ClientType _clientType;
    private int _clientVersion;
    private IExtension extensionObject;
    

    public LoginRequest() {}
    
    /// <summary>
    /// A nested SNType message rather than the enum itself, so a length-prefixed sub-message is
    /// written. clientType at field 3 is encoded the same way.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"snType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SNType snType
    {
      get { return _snType; }
      set { _snType = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"snUserId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string snUserId
    {
      get { return _snUserId; }
      set { _snUserId = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"clientType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ClientType clientType
    {
      get { return _clientType; }
      set { _clientType = value; }
    }

    /// <summary>
    /// The receiver matches on field numbers 1 to 4. Property names do not travel on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"clientVersion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int clientVersion
    {
      get { return _clientVersion; }
      set { _clientVersion = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
