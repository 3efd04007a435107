/*
 * Protobuf message asking for game-server information, identified by a game id, a key string and
 * the client version, all required fields numbered 1 to 3.
 */
using System;
using ProtoBuf;

namespace jaldator.protocol
{
  [global::System.Serializable, ProtoContract(Name=@"GetGameServerInfoRequest")]
  public class GetGameServerInfoRequest : global::ProtoBuf.IExtensible
  {
    private int _gameId;
    private string _secretKey;
    private int _clientVersion;
    private IExtension extensionObject;

    public GetGameServerInfoRequest() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gameId
    {
      get { return _gameId; }
      set { _gameId = value; }
    }

    /// <summary>
    /// Sent as a length-prefixed UTF-8 string exactly as assigned. The message does no checking or
    /// transformation of it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"secretKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string secretKey
    {
      get { return _secretKey; }
      set { _secretKey = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"clientVersion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int clientVersion
    {
      get { return _clientVersion; }
      set { _clientVersion = value; }
    }

    /// <summary>
    /// Lets protobuf-net store fields this class does not declare, so they survive a
    /// read-then-write round trip.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
