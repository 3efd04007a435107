/*
 * Protobuf message that reports use of an item on a level. The session id, user id, item name and
 * level id are required, and the count held before use is an optional fifth field.
 */
using System;
using ProtoBuf;

namespace jaldator.protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ItemUsedRequest")]
  public class ItemUsedRequest : global::ProtoBuf.IExtensible
  {
    private long _sessionId;
    private int _userId;
    private string _itemName;
    private int _levelId;
    private int _beforeUsingCount;
    private IExtension extensionObject;

    public ItemUsedRequest() {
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
    /// The name is sent as a length-prefixed UTF-8 string, unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string itemName
    {
      get { return _itemName; }
      set { _itemName = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"levelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int levelId
    {
      get { return _levelId; }
      set { _levelId = value; }
    }

    /// <summary>
    /// With a DefaultValue of 0, a count of 0 is not written and an absent field reads back as 0.
    /// Any other value, including a negative one, is sent as a varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"beforeUsingCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int beforeUsingCount
    {
      get { return _beforeUsingCount; }
      set { _beforeUsingCount = value; }
    }

    /// <summary>
    /// Unknown fields from another sender are kept here and written back out when the object is
    /// serialized again.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
