/*
 * Member serializer that can write a property's value converted to another type and can omit a
 * member according to option flags. Reading goes through the base class using the separate
 * deserialize type.
 */
using System;
using GameDevWare.Serialization;

public class ExtendedDataMemberSerializer<T> : DataMemberSerializer<T>
{
    public ExtendedDataMemberSerializer(Func<T, object> getter, Action<T, object> setter, Type propertyType, Type serializeType, Type deserializeType, DataMemberSerializationOptions options)
        : base(getter, setter, serializeType)
    {   
        _propertyType = propertyType;
        _options = options;
        _typeCode = Type.GetTypeCode(serializeType);
        _deserializeType = deserializeType;
    }

    protected override void WriteValue(T obj, IJsonWriter writer)
    {
        // When the property's type differs from the serialized type, the value is converted first;
        // for example, an int property holding 5 with a string serialize type is written as "5".
        if (_propertyType != _serializeType)
        {
            var value = _getter(obj);
            writer.WriteValue(Convert.ChangeType(value, _serializeType), _serializeType);
        }
        else
        {
            base.WriteValue(obj, writer);
        }
    }
    
    public override bool IgnoreSerialization(T obj)
    {
        // With this flag an empty collection is skipped, and values that are not collections fall
        // through to the next check.
        if ((_options & DataMemberSerializationOptions.IgnoreEmptyCollections) != 0)
        {
            var collection = _getter(obj) as System.Collections.ICollection;
            if (collection != null && collection.Count == 0)
            {
                return true;
            }
        }

        if ((_options & DataMemberSerializationOptions.IgnoreNulls) != 0)
        {
            // Under IgnoreNulls, zero numbers, false, and null or empty strings count as empty,
            // chosen by the serialize type's type code; for example, an Int32 member holding 0 is
            // omitted.
            switch (_typeCode)
            {
                case TypeCode.Int32:
                    return (int)_getter(obj) == 0;
                case TypeCode.Int64:
                    return (long)_getter(obj) == 0L;
                case TypeCode.Single:
                    return (float)_getter(obj) == 0f;
                case TypeCode.String:
                    return string.IsNullOrEmpty((string)_getter(obj));
                case TypeCode.Boolean:
                    return !(bool)_getter(obj);
                default:
                    return _getter(obj) == null;
            }
        }
        
        return false;
    }
    
    private DataMemberSerializationOptions _options;
    private Type _propertyType;
    private TypeCode _typeCode;
}
