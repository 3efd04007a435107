/*
 * Protobuf message reporting a bonus given to a user within a session: the session and user ids, a
 * bonus kind from the nested enum, an amount and a free-text description. Every field is required,
 * and the enum travels as a plain varint of its numeric value.
 */
using System;
using ProtoBuf;

namespace jaldator.protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InsertUserBonusRequest")]
  public class InsertUserBonusRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Session ids are 64-bit, so a value above int.MaxValue still fits, encoded as a long varint
    /// of up to ten bytes.
    /// </summary>
    private long _sessionId;
    private int _userId;
    private InsertUserBonusRequest.BonusType _type;
    private int _amount;
    private string _description;
    private IExtension extensionObject;

    public InsertUserBonusRequest() {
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

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public InsertUserBonusRequest.BonusType type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Varint of the raw int, so a negative amount is not rejected here and costs ten bytes on the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int amount
    {
      get { return _amount; }
      set { _amount = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string description
    {
      get { return _description; }
      set { _description = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// Members run from 1 to 3, and these numbers are what is encoded. Renumbering them changes
    /// what the other side decodes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"BonusType")]
    public enum BonusType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"SOFT")]
      SOFT = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"HARD")]
      HARD = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OTHER")]
      OTHER = 3
    }
  }

}
