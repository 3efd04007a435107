/*
 * Serializer of a member declared as an interface or a base class: the object is written as its own
 * class would write it, with a first member "_type" that names that class (its full name), and read
 * back as the class that "_type" names (which must fit the declared type). Null stays null; an object
 * without "_type", or naming no class that fits, is an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GameDevWare.Serialization;

public class ClassActivatorSerializer : TypeSerializer
{
    public const string TypeMember = "_type";

    private readonly Type _type;
    private readonly Dictionary<string, Type> _resolved = new Dictionary<string, Type>();

    public ClassActivatorSerializer(Type type)
    {
        if (type == null)
            throw new ArgumentNullException("type");
        _type = type;
    }

    public override Type SerializedType
    {
        get { return _type; }
    }

    // The name written for a class.
    protected virtual string GetClassName(Type type)
    {
        return type.FullName;
    }

    // The class that a written name stands for, or null.
    protected virtual Type FindClass(string name)
    {
        var type = Type.GetType(name, false);
        if (type != null)
            return type;
        foreach (var assembly in new[] { _type.Assembly, typeof(ClassActivatorSerializer).Assembly }.Distinct())
        {
            type = assembly.GetType(name, false);
            if (type != null)
                return type;
        }
        return null;
    }

    private Type Resolve(string name)
    {
        Type type;
        if (!_resolved.TryGetValue(name, out type))
        {
            type = FindClass(name);
            if (type != null && (!_type.IsAssignableFrom(type) || type.IsAbstract || type.IsInterface))
                type = null;
            _resolved[name] = type;
        }
        return type;
    }

    public override object Deserialize(IJsonReader reader)
    {
        if (reader.Token == JsonToken.Null || reader.Token == JsonToken.Undefined)
            return null;
        if (reader.Token != JsonToken.BeginObject)
            throw JsonSerializationException.UnexpectedToken(reader, JsonToken.BeginObject);
        // The class is known only from a member of the object: the object is read whole, then read
        // again as that class.
        var members = (Dictionary<string, object>)reader.Context.GetSerializerForType(typeof(object)).Deserialize(reader);
        object name;
        if (!members.TryGetValue(TypeMember, out name) || !(name is string))
            throw new JsonSerializationException(string.Format("The object for '{0}' names no class ('{1}' is missing).", _type.Name, TypeMember));
        var type = Resolve((string)name);
        if (type == null)
            throw new JsonSerializationException(string.Format("'{0}' names no class of '{1}'.", name, _type.Name));
        members.Remove(TypeMember);
        var text = Json.SerializeToString(members, reader.Context);
        var copy = new JsonStringReader(text, reader.Context);
        copy.NextToken();
        return reader.Context.GetSerializerForType(type).Deserialize(copy);
    }

    public override void Serialize(IJsonWriter writer, object value)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        var type = value.GetType();
        if (type == _type)
            throw new JsonSerializationException(string.Format("'{0}' can't be written as itself: a class of it is expected.", type.Name));
        var text = new StringBuilder();
        var json = new JsonStringBuilderWriter(text, writer.Context);
        json.WriteValue(value, type);
        json.Flush();
        var members = Json.Deserialize<Dictionary<string, object>>(text.ToString(), writer.Context);
        writer.WriteObjectBegin(members.Count + 1);
        writer.WriteMember(TypeMember);
        writer.WriteString(GetClassName(type));
        foreach (var member in members.Where(x => x.Key != TypeMember))
        {
            writer.WriteMember(member.Key);
            writer.WriteValue(member.Value, typeof(object));
        }
        writer.WriteObjectEnd();
    }
}
