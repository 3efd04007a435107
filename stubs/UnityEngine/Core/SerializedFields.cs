// Part of the Unity engine stand-in: which fields the engine serializes (public or [SerializeField],
// not static, readonly or [NonSerialized]), used for the placeholders, Instantiate and settings assets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        internal static bool IsFrameworkType(Type t) { return t.Assembly == typeof(object).Assembly || t.Namespace != null && t.Namespace.StartsWith("System"); }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.IsDefined(typeof(SerializeReference), true);
        }

        // The serialized fields that the game's own classes declare on this type and its bases.
        internal static IEnumerable<FieldInfo> GameFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (IsEngineType(t) || IsFrameworkType(t)) continue;
                foreach (var f in t.GetFields(Declared))
                    if (IsSerialized(f)) yield return f;
            }
        }

        // Every field that a class of the engine stand-in keeps its state in (below the object model's own).
        internal static IEnumerable<FieldInfo> EngineFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (!IsEngineType(t) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                    || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(GameObject)) continue;
                foreach (var f in t.GetFields(Declared))
                    if (!f.IsStatic && !f.IsLiteral && !typeof(Delegate).IsAssignableFrom(f.FieldType)) yield return f;
            }
        }

        internal static bool IsSerializableClass(Type t)
        {
            return !t.IsAbstract && !t.IsInterface && !IsFrameworkType(t) && !typeof(Object).IsAssignableFrom(t)
                   && t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static Type ListElement(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }
    }
}
