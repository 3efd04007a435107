/*
 * Wraps a single client-platform enum in its own protobuf message, so requests such as login and
 * account creation embed the platform as a nested sub-message rather than a bare number. Unknown
 * fields read from the wire are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace jaldator.protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientType")]
  public class ClientType : global::ProtoBuf.IExtensible
  {
    private ClientType.ClientTypeEnum _clientType;
    private IExtension extensionObject;

    public ClientType() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"clientType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ClientType.ClientTypeEnum clientType
    {
      get { return _clientType; }
      set { _clientType = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
    /// <summary>
    /// Named members start at 1, so a new ClientType holds 0, which matches none of them.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ClientTypeEnum")]
    public enum ClientTypeEnum
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"WEB")]
      WEB = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"IPHONE")]
      IPHONE = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ANDROID")]
      ANDROID = 3,
    
    }
  
  }

}
