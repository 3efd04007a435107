// Stand-in for GameDevWare.Serialization's serializer of any other class or struct: a JSON object of its
// public fields and its public properties that can be read and written, or under [DataContract] of its
// [DataMember]s (named by DataMember.Name); [IgnoreDataMember] and [NonSerialized] members are left out.
// Unknown members are skipped. A "_type" member first names the class to create when it differs from
// the declared type (written unless SuppressTypeInformation). Where the context has an AssetGetter, a
// string stands for the asset of that name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace GameDevWare.Serialization.Serializers
{
    internal sealed class ObjectSerializer : TypeSerializer
    {
        private const string TypeMember = "_type";

        private sealed class DataMember
        {
            public string Name;
            public Type Type;
            public Func<object, object> Get;
            public Action<object, object> Set;
        }

        private readonly Type _type;
        private readonly List<DataMember> _members = new List<DataMember>();
        private readonly Dictionary<string, DataMember> _membersByName = new Dictionary<string, DataMember>();

        public ObjectSerializer(Type type)
        {
            _type = type;
            bool contract = type.IsDefined(typeof(DataContractAttribute), false);
            var flags = BindingFlags.Instance | BindingFlags.Public | (contract ? BindingFlags.NonPublic : 0);
            foreach (var field in type.GetFields(flags))
            {
                if (field.IsDefined(typeof(NonSerializedAttribute), false))
                    continue;
                var info = field;
                Add(info, contract, info.FieldType, info.GetValue, info.SetValue);
            }
            foreach (var property in type.GetProperties(flags))
            {
                if (property.GetIndexParameters().Length > 0 || property.GetGetMethod(contract) == null || property.GetSetMethod(contract) == null)
                    continue;
                var info = property;
                Add(info, contract, info.PropertyType, x => info.GetValue(x, null), (x, y) => info.SetValue(x, y, null));
            }
        }

        private void Add(MemberInfo member, bool contract, Type type, Func<object, object> get, Action<object, object> set)
        {
            if (member.IsDefined(typeof(IgnoreDataMemberAttribute), true))
                return;
            var dataMember = (DataMemberAttribute)Attribute.GetCustomAttribute(member, typeof(DataMemberAttribute), true);
            if (contract && dataMember == null)
                return;
            var name = dataMember != null && !string.IsNullOrEmpty(dataMember.Name) ? dataMember.Name : member.Name;
            if (_membersByName.ContainsKey(name))
                return;
            var entry = new DataMember { Name = name, Type = type, Get = get, Set = set };
            _members.Add(entry);
            _membersByName.Add(name, entry);
        }

        public override Type SerializedType
        {
            get { return _type; }
        }

        public override object Deserialize(IJsonReader reader)
        {
            var context = reader.Context;
            switch (reader.Token)
            {
                case JsonToken.Null:
                case JsonToken.Undefined:
                    return null;
                case JsonToken.StringLiteral:
                    if (context.AssetGetter == null)
                        break;
                    var asset = context.AssetGetter(reader.Value.AsString);
                    if (asset == null || _type.IsInstanceOfType(asset))
                        return asset;
                    break;
            }
            reader.ReadObjectBegin(false);
            var serializer = this;
            object target = null;
            while (reader.NextIn(JsonToken.EndOfObject))
            {
                if (reader.Token != JsonToken.Member)
                    throw JsonSerializationException.UnexpectedToken(reader, JsonToken.Member);
                var name = reader.Value.AsString;
                reader.NextToken();
                if (target == null && name == TypeMember && reader.Token == JsonToken.StringLiteral)
                {
                    var type = Type.GetType(reader.Value.AsString, false);
                    if (type != null && type != _type && _type.IsAssignableFrom(type))
                        serializer = context.GetSerializerForType(type) as ObjectSerializer ?? this;
                    continue;
                }
                if (target == null)
                    target = serializer.CreateInstance();
                DataMember member;
                if (serializer._membersByName.TryGetValue(name, out member))
                    member.Set(target, reader.ReadValue(member.Type, false));
                else
                    reader.ReadValue(typeof(object), false);
            }
            return target ?? serializer.CreateInstance();
        }

        private object CreateInstance()
        {
            if (_type.IsAbstract || _type.IsInterface)
                throw new JsonSerializationException(string.Format("Can't create an instance of '{0}'.", _type));
            return Activator.CreateInstance(_type, true);
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            Serialize(writer, value, false);
        }

        internal void Serialize(IJsonWriter writer, object value, bool writeType)
        {
            writer.WriteObjectBegin(_members.Count + (writeType ? 1 : 0));
            if (writeType)
            {
                writer.WriteMember(TypeMember);
                writer.WriteString(_type.FullName + ", " + _type.Assembly.GetName().Name);
            }
            foreach (var member in _members)
            {
                writer.WriteMember(member.Name);
                writer.WriteValue(member.Get(value), member.Type);
            }
            writer.WriteObjectEnd();
        }
    }
}
