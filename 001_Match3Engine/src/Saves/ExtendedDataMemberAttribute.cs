/*
 * Marks a field or property (public or not) that ExtendedSaveItemSerializer<T> writes and reads, under
 * a short name (the member's own name when none is given). serializeType writes the value as another
 * type (an enum as typeof(int)) and reads it back as that type; deserializeType reads the value as a
 * given class (for a member declared as an interface or a base class).
 */
using System;
using System.Reflection;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class ExtendedDataMemberAttribute : Attribute, IDataMemberAttribute
{
    public ExtendedDataMemberAttribute()
    {
    }

    public ExtendedDataMemberAttribute(string designation)
    {
        Name = designation;
    }

    public ExtendedDataMemberAttribute(string designation, DataMemberSerializationOptions serializationOptions)
    {
        Name = designation;
        Options = serializationOptions;
    }

    public ExtendedDataMemberAttribute(string designation, Type serializeType = null,
        DataMemberSerializationOptions options = DataMemberSerializationOptions.None, Type deserializeType = null)
    {
        Name = designation;
        SerializeType = serializeType;
        Options = options;
        DeserializeType = deserializeType;
    }

    public string Name { get; set; }

    public Type SerializeType { get; set; }

    public Type DeserializeType { get; set; }

    public DataMemberSerializationOptions Options { get; set; }

    // The options that leave a member out while it holds its default value.
    public const DataMemberSerializationOptions OmitDefaultOptions = DataMemberSerializationOptions.Compact |
        DataMemberSerializationOptions.NotSerializeIfDefault | DataMemberSerializationOptions.OmitIfNull |
        DataMemberSerializationOptions.IgnoreNulls;

    public IDataMemberSerializer<T> CreateDataMemberSerializer<T>(PropertyInfo propertyInfo)
    {
        var setMethod = propertyInfo.GetSetMethod(true);
        Action<T, object> setter = null;
        if (setMethod != null)
            setter = (x, y) => propertyInfo.SetValue(x, y, null);
        return Create<T>(propertyInfo.PropertyType, x => propertyInfo.GetValue(x, null), setter);
    }

    public IDataMemberSerializer<T> CreateDataMemberSerializer<T>(FieldInfo fieldInfo)
    {
        Action<T, object> setter = null;
        if (!fieldInfo.IsInitOnly && !fieldInfo.IsLiteral)
            setter = (x, y) => fieldInfo.SetValue(x, y);
        return Create<T>(fieldInfo.FieldType, x => fieldInfo.GetValue(x), setter);
    }

    private IDataMemberSerializer<T> Create<T>(Type memberType, Func<T, object> getter, Action<T, object> setter)
    {
        var serializeType = SerializeType ?? memberType;
        var deserializeType = DeserializeType ?? serializeType;
        var options = Options;
        if ((options & OmitDefaultOptions) != 0)
            options |= DataMemberSerializationOptions.IgnoreNulls;
        Action<T, object> convertingSetter = (x, y) =>
        {
            if (setter != null)
                setter(x, ConvertTo(y, memberType));
        };
        return new ExtendedDataMemberSerializer<T>(getter, convertingSetter, memberType, serializeType, deserializeType, options);
    }

    // A value read as another type (an enum's number, a long for an int) becomes the member's type.
    internal static object ConvertTo(object value, Type memberType)
    {
        if (value == null)
            return memberType.IsValueType && Nullable.GetUnderlyingType(memberType) == null ? Activator.CreateInstance(memberType) : null;
        if (memberType.IsInstanceOfType(value))
            return value;
        var target = Nullable.GetUnderlyingType(memberType) ?? memberType;
        if (target.IsEnum)
            return value is string ? Enum.Parse(target, (string)value, true) : Enum.ToObject(target, value);
        if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
            return Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        return value;
    }
}
