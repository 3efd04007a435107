/*
 * Names a data member and creates its serializer from either a property or a field.
 */
using GameDevWare.Serialization;
using System.Reflection;

public interface IDataMemberAttribute
{
    string Name { get; }

    IDataMemberSerializer<T> CreateDataMemberSerializer<T>(PropertyInfo propertyInfo);

    IDataMemberSerializer<T> CreateDataMemberSerializer<T>(FieldInfo fieldInfo);
}
