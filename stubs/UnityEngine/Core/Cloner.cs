// Part of the Unity engine stand-in: Instantiate. Copies a GameObject with its children and components
// (the serialized fields of the game's scripts, the state of the engine's components), points references
// inside the copied hierarchy at the copies, places the copy, then wakes it as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private sealed class RefComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }

            public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(new RefComparer());
            GameObject root = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (root == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject)
                {
                    Lifecycle.Call(copy, "Awake");
                    Lifecycle.Call(copy, "OnEnable");
                }
                return copy;
            }
            var clone = CloneTree(root, map);
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            clone.name = root.name + "(Clone)";
            var t = clone.transform;
            var ot = root.transform;
            t.LinkParent(parent);
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent == null || worldSpace)
            {
                t.position = ot.position;
                t.rotation = ot.rotation;
            }
            foreach (var o in map.Values)
            {
                if (o is GameObject) EngineHost.Register((GameObject)o);
                if (o is MonoBehaviour) EngineHost.behaviours.Add((MonoBehaviour)o);
            }
            Lifecycle.ActivationChanged(clone, false);
            return map[original];
        }

        private static GameObject CloneTree(GameObject go, Dictionary<Object, Object> map)
        {
            var ot = go.transform;
            var c = new GameObject(go.name, ot is RectTransform, go.activeSelf) { tag = go.tag, layer = go.layer };
            map[go] = c;
            map[ot] = c.transform;
            c.transform.localPosition = ot.localPosition;
            c.transform.localRotation = ot.localRotation;
            c.transform.localScale = ot.localScale;
            if (ot is RectTransform)
            {
                foreach (var f in SerializedFields.EngineFields(typeof(RectTransform)))
                    f.SetValue(c.transform, f.GetValue(ot));
            }
            foreach (var comp in go.components)
            {
                if (comp is Transform || comp.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(comp.GetType(), true);
                c.Attach(nc);
                map[comp] = nc;
                if (comp is Behaviour) ((Behaviour)nc).enabledFlag = ((Behaviour)comp).enabledFlag;
            }
            foreach (var child in ot.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.LinkParent(c.transform);
            }
            return c;
        }

        // What a copy leaves as the new object's constructor made it: what the engine would not serialize.
        private static readonly object Keep = new object();

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            var type = src.GetType();
            foreach (var f in SerializedFields.GameFields(type).Concat(SerializedFields.EngineFields(type)))
            {
                var v = CloneValue(f.GetValue(src), map, 0, SerializedFields.IsEngineType(f.DeclaringType));
                if (v != Keep) f.SetValue(dst, v);
            }
        }

        private static object CloneValue(object v, Dictionary<Object, Object> map, int depth, bool engine)
        {
            if (v == null) return null;
            var o = v as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            var type = v.GetType();
            if (v is string || type.IsPrimitive || type.IsEnum || v is Delegate) return v is Delegate ? null : v;
            if (depth > 10) return v;
            var element = SerializedFields.ListElement(type);
            if (element != null)
            {
                if (typeof(Delegate).IsAssignableFrom(element)) return Activator.CreateInstance(type);
                var items = ((IEnumerable)v).Cast<object>().Select(x => CloneValue(x, map, depth + 1, engine)).Select(x => x == Keep ? null : x).ToArray();
                if (type.IsArray)
                {
                    var arr = Array.CreateInstance(element, items.Length);
                    for (int i = 0; i < items.Length; i++) arr.SetValue(items[i], i);
                    return arr;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in items) list.Add(x);
                return list;
            }
            if (SerializedFields.IsFrameworkType(type))
            {
                if (type.IsValueType) return v;
                if (!engine) return Keep;
                var ctor = type.GetConstructor(Type.EmptyTypes);
                return ctor != null && v is IEnumerable ? ctor.Invoke(null) : v;
            }
            engine = SerializedFields.IsEngineType(type);
            if (!engine && !type.IsDefined(typeof(SerializableAttribute), false)) return type.IsValueType ? v : Keep;
            object copy = type.IsValueType ? v : RuntimeHelpers.GetUninitializedObject(type);
            if (!type.IsValueType)
            {
                var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor != null) copy = ctor.Invoke(null);
            }
            var fields = engine
                ? AllFields(type)
                : SerializedFields.GameFields(type);
            foreach (var f in fields)
            {
                var x = CloneValue(f.GetValue(v), map, depth + 1, engine);
                if (x != Keep) f.SetValue(copy, x);
            }
            return copy;
        }

        private static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) yield return f;
        }
    }
}
