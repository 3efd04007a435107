// Stand-in for the Unity engine's JsonUtility: JSON through Newtonsoft.Json with the engine's rules. Only
// fields are written and read (public or [SerializeField], not static, readonly or [NonSerialized]; no
// properties), and only of the types the engine serializes: primitives, enums, strings, the engine's
// structs, [Serializable] classes and structs, and arrays or lists of these. Pretty print indents by 4.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new EngineRules(),
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        });

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var text = new StringWriter(CultureInfo.InvariantCulture);
            using (var writer = new JsonTextWriter(text) { Formatting = prettyPrint ? Formatting.Indented : Formatting.None, Indentation = 4 })
                Serializer.Serialize(writer, obj);
            // Unity's JsonUtility does not support passing a primitive or an array itself, but
            // Newtonsoft here writes either one as plain JSON.
            return text.ToString();
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            using (var reader = new JsonTextReader(new StringReader(json)))
                return Serializer.Deserialize<T>(reader);
        }

        private sealed class EngineRules : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                if (SerializedFields.IsFrameworkType(objectType)) return base.GetSerializableMembers(objectType);
                var fields = SerializedFields.IsEngineType(objectType)
                    ? objectType.GetFields(BindingFlags.Instance | BindingFlags.Public)
                    : SerializedFields.GameFields(objectType);
                return fields.Where(f => IsSerializable(f.FieldType)).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                p.ValueProvider = new NoNulls(p.ValueProvider, p.PropertyType);
                return p;
            }

            // The engine builds an object without a parameterless constructor without running any.
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                if (contract.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface)
                    contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                return contract;
            }

            private static bool IsSerializable(Type t)
            {
                if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
                var element = SerializedFields.ListElement(t);
                if (element != null) return SerializedFields.ListElement(element) == null && IsSerializable(element);
                if (SerializedFields.IsEngineType(t)) return t.IsValueType;
                return !SerializedFields.IsFrameworkType(t) && SerializedFields.IsSerializableClass(t);
            }
        }

        // The engine writes a null string as "" and a null array or list as [].
        private sealed class NoNulls : IValueProvider
        {
            private readonly IValueProvider _inner;
            private readonly Type _type;

            public NoNulls(IValueProvider inner, Type type)
            {
                _inner = inner;
                _type = type;
            }

            public void SetValue(object target, object value) { _inner.SetValue(target, value); }

            public object GetValue(object target)
            {
                var value = _inner.GetValue(target);
                if (value != null) return value;
                if (_type == typeof(string)) return "";
                if (_type.IsArray) return Array.CreateInstance(_type.GetElementType(), 0);
                if (SerializedFields.ListElement(_type) != null) return Activator.CreateInstance(_type);
                // A null field of a [Serializable] class type is written as null here. Unity's
                // serializer has no null for such classes and writes an object with the fields'
                // default values.
                return null;
            }
        }
    }
}
