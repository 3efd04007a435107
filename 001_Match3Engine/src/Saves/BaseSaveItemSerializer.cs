/*
 * Base of the save items' serializers: a T is a JSON (or MessagePack) object whose members are the
 * data members added with AddDataMember, each read and written by its DataMemberSerializer; an
 * unknown member is skipped and null reads as a new T. (Moved out of DTO.cs, which holds the save
 * items' serializers, so that it builds whatever those items need.)
 */
using System.Collections.Generic;
using GameDevWare.Serialization;
using System;
using System.Linq;
using System.Reflection;

/// <summary>
/// Subclasses register every member with AddDataMember, normally in their constructor. T needs a
/// parameterless constructor because each read starts from a fresh T.
/// </summary>
public abstract class BaseSaveItemSerializer<T> : TypeSerializer where T : new()
{
    /// <summary>
    /// A snapshot of _dataMembersInfo taken on the first Serialize and reused after that, so a
    /// member added later is read but never written.
    /// </summary>
    private KeyValuePair<string, DataMemberSerializer<T>>[] _dataMembersArray;

    /// <summary>
    /// Member name to its serializer; Dictionary.Add throws if the same name is registered twice.
    /// </summary>
    private Dictionary<string, DataMemberSerializer<T>> _dataMembersInfo = new Dictionary<string, DataMemberSerializer<T>>();

    /// <summary>
    /// Used for a member whose name is not registered: its setter ignores the value read, so an
    /// unknown member leaves the result unchanged.
    /// </summary>
    private DataMemberSerializer<T> _dummyDataMemberInfo = new DataMemberSerializer<T>(x => null, (x, y) => { }, typeof(object));

    protected void AddDataMember(string s,DataMemberSerializer<T> dm)
    {
        _dataMembersInfo.Add(s, dm);
    }

    /// <summary>
    /// The Create helpers find the property by name with GetPropertySearchOptions; with
    /// DeclaredOnly, a property inherited from a base class is not found, and the null PropertyInfo
    /// then fails inside the lambdas when they first run, not here.
    /// </summary>
    protected IntDataMemberSerializer<T> CreateIntDMS(string propertyName)
    {
        var type = typeof(T);
        var propertyInfo = type.GetProperty(propertyName, GetPropertySearchOptions());

        return new IntDataMemberSerializer<T>(x => propertyInfo.GetValue(x, null), (x, y) => propertyInfo.SetValue(x, y, null));
    }

    protected BoolDataMemberSerializer<T> CreateBoolDMS(string propertyName)
    {
        var type = typeof(T);
        var propertyInfo = type.GetProperty(propertyName, GetPropertySearchOptions());

        return new BoolDataMemberSerializer<T>(x => propertyInfo.GetValue(x, null), (x, y) => propertyInfo.SetValue(x, y, null));
    }

    protected StringDataMemberSerializer<T> CreateStringDMS(string propertyName)
    {
        var type = typeof(T);
        var propertyInfo = type.GetProperty(propertyName, GetPropertySearchOptions());

        return new StringDataMemberSerializer<T>(x => propertyInfo.GetValue(x, null), (x, y) => propertyInfo.SetValue(x, y, null));
    }

    protected FloatDataMemberSerializer<T> CreateFloatDMS(string propertyName)
    {
        var type = typeof (T);
        var propertyInfo = type.GetProperty(propertyName, GetPropertySearchOptions());

        return new FloatDataMemberSerializer<T>(x => propertyInfo.GetValue(x, null), (x, y) => propertyInfo.SetValue(x, y, null));
    } 

    protected LongDataMemberSerializer<T> CreateLongDMS(string propertyName)
    {
        var type = typeof (T);
        var propertyInfo = type.GetProperty(propertyName, GetPropertySearchOptions());

        return new LongDataMemberSerializer<T>(x => propertyInfo.GetValue(x, null), (x, y) => propertyInfo.SetValue(x, y, null));
    }

    protected DataMemberSerializer<T> CreateGeneralDMS(string propertyName, Type type)
    {
        var t = typeof(T);
        var propertyInfo = t.GetProperty(propertyName, GetPropertySearchOptions());

        return new DataMemberSerializer<T>(x => propertyInfo.GetValue(x, null), (x, y) => propertyInfo.SetValue(x, y, null), type);
    }

    public override Type SerializedType
    {
        get { return typeof (T); }
    }

    /// <summary>
    /// A null token yields a new T rather than null, so callers always get an object with its
    /// constructor's defaults.
    /// </summary>
    public override object Deserialize(IJsonReader reader)
    {
        var result = new T();
        if (reader.Token == JsonToken.Null)
        {
            return result;
        }

        reader.ReadObjectBegin(false);
        // Each pass handles one member: its name token, then its value; the loop ends at
        // EndOfObject or when the reader runs out.
        while (reader.NextToken() && reader.Token != JsonToken.EndOfObject)
        {
            if (reader.Token != JsonToken.Member)
            {
                throw JsonSerializationException.UnexpectedToken(reader, JsonToken.Member);
            }
            var memberName = reader.Value.AsString;
            // Moves onto the value token before the member's serializer reads it.
            reader.NextToken();
            if (_dataMembersInfo.ContainsKey(memberName))
            {
                _dataMembersInfo[memberName].Deserialize(result, reader);
            }
            else
            {
                _dummyDataMemberInfo.Deserialize(result, reader);
            }
        }
        reader.ReadObjectEnd(false);

        return result;
    }

    /// <summary>
    /// The members are walked twice: first to count them, then to write them.
    /// </summary>
    public override void Serialize(IJsonWriter writer, object value)
    {
        if (writer == null)
        {
            throw new ArgumentNullException("writer");
        }
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }

        // The snapshot is built on the first write and then kept for every later write.
        if (_dataMembersArray == null)
        {
            _dataMembersArray = _dataMembersInfo.ToArray();
        }

        // WriteObjectBegin needs the member count before any member is written. For example, 3
        // registered members with one ignored for this value give a count of 2.
        var count = 0;
        for (var i = 0; i < _dataMembersArray.Length; i++)
        {
            if (!_dataMembersArray[i].Value.IgnoreSerialization((T) value))
            {
                count++;
            }
        }

        writer.WriteObjectBegin(count);
        for (var i = 0; i < _dataMembersArray.Length; i++)
        {
            var memberName = _dataMembersArray[i].Key;
            var dataMemberInfo = _dataMembersArray[i].Value;
            // Every member is passed on, including any that were not counted; the count relies on
            // the member serializer leaving out the ones whose IgnoreSerialization is true.
            dataMemberInfo.Serialize((T)value, memberName, writer);
        }
        writer.WriteObjectEnd();
    }

    /// <summary>
    /// Declared members only, public or not; a subclass can override this to search further.
    /// </summary>
    protected virtual BindingFlags GetPropertySearchOptions()
    {
        return BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    }

}
