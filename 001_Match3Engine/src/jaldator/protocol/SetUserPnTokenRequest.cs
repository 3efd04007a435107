/*
 * Protobuf message that sets a token string for a user in a session, tagged with a kind from the
 * nested PnType enum. All four fields are required, so each is written even when it holds a
 * default value.
 */
using System;
using ProtoBuf;

namespace jaldator.protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetUserPnTokenRequest")]
  public class SetUserPnTokenRequest : global::ProtoBuf.IExtensible
  {
    private long _sessionId;
    private int _userId;
    private SetUserPnTokenRequest.PnType _pnType;
    private string _pnToken;
    private IExtension extensionObject;

    public SetUserPnTokenRequest() {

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
    /// The enum is sent as a varint of its number, 1 or 2. The default 0 of a new instance matches
    /// neither member.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pnType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SetUserPnTokenRequest.PnType pnType
    {
      get { return _pnType; }
      set { _pnType = value; }
    }

    /// <summary>
    /// The token is sent verbatim as a length-prefixed UTF-8 string and is not checked here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pnToken", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string pnToken
    {
      get { return _pnToken; }
      set { _pnToken = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
    /// <summary>
    /// GCM and IPHONE are the only two kinds. Adding one means giving it a new wire number that
    /// both sides know.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PnType")]
    public enum PnType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"GCM")]
      GCM = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"IPHONE")]
      IPHONE = 2
    }

  }

}
