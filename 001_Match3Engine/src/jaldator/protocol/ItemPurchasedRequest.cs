/*
 * Protobuf message reporting an in-game purchase. The session and user ids, item name, price and
 * level are required, while the currency flag and post-purchase coin balance are optional. The
 * optional pair carries DefaultValue attributes, so protobuf-net leaves them off the wire when
 * they equal false or 0 and restores those values when they are absent.
 */
using System;
using ProtoBuf;

namespace jaldator.protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ItemPurchasedRequest")]
  public class ItemPurchasedRequest : global::ProtoBuf.IExtensible
  {
    private long _sessionId;
    private int _userId;
    private string _itemName;
    private float _itemPrice;
    private int _levelId;
    private bool _hardCurrency;
    private int _coinsAfterBuy;
    private IExtension extensionObject;

    public ItemPurchasedRequest() {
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

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string itemName
    {
      get { return _itemName; }
      set { _itemName = value; }
    }

    /// <summary>
    /// FixedSize makes the float a 4-byte fixed32 value, so its wire size does not depend on the
    /// price.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"itemPrice", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float itemPrice
    {
      get { return _itemPrice; }
      set { _itemPrice = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"levelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int levelId
    {
      get { return _levelId; }
      set { _levelId = value; }
    }

    /// <summary>
    /// False is never written, so a false flag and an absent one both arrive as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"hardCurrency", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
    public bool hardCurrency
    {
      get { return _hardCurrency; }
      set { _hardCurrency = value; }
    }

    /// <summary>
    /// A balance of exactly 0 is omitted on write and read back as 0, so the receiver cannot tell a
    /// zero balance from a missing one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"coinsAfterBuy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int coinsAfterBuy
    {
      get { return _coinsAfterBuy; }
      set { _coinsAfterBuy = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
