/*
 * Protobuf message that carries a full snapshot of a user's profile and counters for one session.
 * It holds the image URL, name and email as strings, then score, lives, soft and hard currency and
 * energy as ints. All ten fields are required, so every field is written each time, even when it
 * is 0 or empty.
 */
using System;
using ProtoBuf;

namespace jaldator.protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpdateUserInfoRequest")]
  public class UpdateUserInfoRequest : global::ProtoBuf.IExtensible
  {
    private long _sessionId;
    private int _userId;
    private string _imageUrl;
    private string _name;
    private string _email;
    private int _score;
    private int _lives;
    private int _softCurrency;
    private int _hardCurrency;
    private int _energy;
    private IExtension extensionObject;

    public UpdateUserInfoRequest() {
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
    /// Strings are length-prefixed UTF-8. An empty string is still sent, as a tag and a zero
    /// length.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"imageUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string imageUrl
    {
      get { return _imageUrl; }
      set { _imageUrl = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"email", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string email
    {
      get { return _email; }
      set { _email = value; }
    }

    /// <summary>
    /// Counters are varints. The value 100 takes one byte, 300 takes two (0xAC 0x02), and any
    /// negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"lives", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lives
    {
      get { return _lives; }
      set { _lives = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"softCurrency", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int softCurrency
    {
      get { return _softCurrency; }
      set { _softCurrency = value; }
    }

    /// <summary>
    /// An int count, unlike ItemPurchasedRequest.hardCurrency, which is a bool flag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"hardCurrency", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hardCurrency
    {
      get { return _hardCurrency; }
      set { _hardCurrency = value; }
    }

    /// <summary>
    /// Field 10 is the highest number in use. A new field would take 11 so that existing numbers
    /// keep their meaning.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int energy
    {
      get { return _energy; }
      set { _energy = value; }
    }

    /// <summary>
    /// Extension storage lets fields numbered beyond 10 from another sender be kept rather than
    /// dropped.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
