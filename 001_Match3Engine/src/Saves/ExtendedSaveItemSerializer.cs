/*
 * The save items' serializer: writes a T as a JSON (or MessagePack) object of its [ExtendedDataMember]
 * fields and properties, public or not, its own and its base classes' (a member of a subclass hides
 * a base class member of the same name), each under the attribute's name. Reading fills a new T: an
 * unknown member is skipped, a missing one keeps the value T's constructor gave it, and null reads as
 * a new T. A subclass of this serializer may add members of its own with AddDataMember.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class ExtendedSaveItemSerializer<T> : BaseSaveItemSerializer<T> where T : new()
{
    public ExtendedSaveItemSerializer()
    {
        var names = new HashSet<string>();
        var flags = GetPropertySearchOptions() | BindingFlags.DeclaredOnly;
        for (var type = typeof(T); type != null && type != typeof(object); type = type.BaseType)
        {
            foreach (var property in type.GetProperties(flags))
            {
                var attribute = FindAttribute(property);
                if (attribute == null || property.GetIndexParameters().Length > 0)
                    continue;
                var name = attribute.Name ?? property.Name;
                if (names.Add(name))
                    AddDataMember(name, (DataMemberSerializer<T>)attribute.CreateDataMemberSerializer<T>(property));
            }
            foreach (var field in type.GetFields(flags))
            {
                var attribute = FindAttribute(field);
                if (attribute == null)
                    continue;
                var name = attribute.Name ?? field.Name;
                if (names.Add(name))
                    AddDataMember(name, (DataMemberSerializer<T>)attribute.CreateDataMemberSerializer<T>(field));
            }
        }
    }

    private static IDataMemberAttribute FindAttribute(MemberInfo member)
    {
        foreach (var attribute in member.GetCustomAttributes(true))
        {
            var dataMember = attribute as IDataMemberAttribute;
            if (dataMember != null)
                return dataMember;
        }
        return null;
    }
}
