/*
 * Protobuf message for the end of a level. It holds the required session, user and level ids and
 * the win flag, plus optional moves-left and duration counts. The two optional ints are skipped on
 * the wire when they equal 0 and default to 0 when missing.
 */
using System;
using ProtoBuf;

namespace jaldator.protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LevelEndRequest")]
  public class LevelEndRequest : global::ProtoBuf.IExtensible
  {
    private long _sessionId;
    private int _userId;
    private int _levelId;
    private bool _won;
    private int _movesLeft;
    private int _duration;
    private IExtension extensionObject;

    public LevelEndRequest() {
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

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"levelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int levelId
    {
      get { return _levelId; }
      set { _levelId = value; }
    }

    /// <summary>
    /// Required, so false is still written explicitly as a varint 0, unlike the optional fields
    /// below.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"won", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool won
    {
      get { return _won; }
      set { _won = value; }
    }

    /// <summary>
    /// A result with no moves left and an absent field both read back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"movesLeft", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int movesLeft
    {
      get { return _movesLeft; }
      set { _movesLeft = value; }
    }

    /// <summary>
    /// This message fixes no unit for it. It is a plain int varint, and the value 0 is never sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int duration
    {
      get { return _duration; }
      set { _duration = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
