/*
 * How one [ExtendedDataMember] is written to a save or a message. Members are written by default;
 * Compact, NotSerializeIfDefault, OmitIfNull and IgnoreNulls leave a member out while it holds its
 * default value (0, false, an empty string, null), so a save stays small; a member left out reads back
 * as its default. IgnoreEmptyCollections leaves out a collection while it is empty. The other flags
 * only tell the reader of the code what a member is for (a save-file member, a temporary server value,
 * a member shared by subclasses) and write the member as usual.
 */
using System;

[Flags]
public enum DataMemberSerializationOptions
{
    None = 0,
    SerializeToSaveFile = 1 << 0,
    EncodeDefaultValue = 1 << 1,
    Compact = 1 << 2,
    Required = 1 << 3,
    Temp = 1 << 4,
    AggregateMember = 1 << 5,
    NotSerializeIfDefault = 1 << 6,
    OmitIfNull = 1 << 7,
    IgnoreEmptyCollections = 1 << 8,
    IgnoreNulls = 1 << 9,
    ArrayKeepEmptyItems = 1 << 10
}
