/*
 * Wraps a social-network kind enum in its own protobuf message, which the login, account-creation
 * and network-connect requests embed as a nested field. The enum value is field 1, written as a
 * varint of its number.
 */
using System;
using ProtoBuf;

namespace jaldator.protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SNType")]
  public class SNType : global::ProtoBuf.IExtensible
  {
    private SNType.SNTypeEnum _snType;
    private IExtension extensionObject;

    public SNType() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"snType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SNType.SNTypeEnum snType
    {
      get { return _snType; }
      set { _snType = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
    /// <summary>
    /// Values 1 to 4 are the wire numbers. A new SNType holds 0, which has no named member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"SNTypeEnum")]
    public enum SNTypeEnum
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"MOBILE_ANDROID")]
      MOBILE_ANDROID = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"MOBILE_IPHONE")]
      MOBILE_IPHONE = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"FACEBOOK")]
      FACEBOOK = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"VK")]
      VK = 4
    }
  
  }

}
