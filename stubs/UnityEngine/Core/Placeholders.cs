// Part of the Unity engine stand-in: in place of a scene's or prefab's wiring, a serialized reference
// field that is still null when its component is created gets a blank placeholder before Awake: a child
// object named after the field (holding the field's component; a template outside the scene where the
// field names a prefab), an empty art or media asset, or the
// settings asset that ships under Resources/. Lists and arrays are empty, strings empty, serializable
// classes new, as the engine's deserialization leaves them. Cycles stop at a type already being filled.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        private const int MaxDepth = 7;
        private static readonly HashSet<Type> Filling = new HashSet<Type>();

        internal static void Fill(Component c)
        {
            var type = c.GetType();
            if (SerializedFields.IsEngineType(type)) return;
            Filling.Add(type);
            try
            {
                FillFields(c, c.gameObject, 0);
            }
            finally
            {
                Filling.Remove(type);
            }
        }

        private static void FillFields(object target, GameObject owner, int depth)
        {
            foreach (var f in SerializedFields.GameFields(target.GetType()))
            {
                var v = f.GetValue(target);
                if (v != null) continue;
                var p = Make(f.FieldType, f.Name, owner, depth);
                if (p != null) f.SetValue(target, p);
            }
        }

        private static object Make(Type ft, string name, GameObject owner, int depth)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (SerializedFields.ListElement(ft) != null) return Activator.CreateInstance(ft);
            if (ft.IsAbstract || ft.IsInterface || ft.ContainsGenericParameters) return null;
            bool rect = owner.transform is RectTransform;
            if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
            {
                if (Filling.Contains(ft)) return null;
                // A field that names a prefab holds a template, as a prefab asset is: outside the scene, its
                // copies wake and it doesn't.
                bool template = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
                var child = template ? new GameObject(name, rect, true) : Child(name, owner, rect || ft == typeof(RectTransform));
                if (template) child.transform.SetParent(Resources.TemplateHolder(), false);
                object c = ft == typeof(GameObject) ? child : typeof(Transform).IsAssignableFrom(ft) ? child.transform : (object)child.AddComponent(ft);
                if (template) Resources.OutOfScene(child);
                return c;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(ft))
            {
                var asset = Resources.AssetOfType(ft);
                if (asset != null) return asset;
                // A fresh instance's own lists, arrays and strings are empty, as the engine leaves them.
                var fresh = ScriptableObject.CreateInstance(ft);
                foreach (var f in SerializedFields.GameFields(ft))
                {
                    if (f.GetValue(fresh) == null && (f.FieldType == typeof(string) || f.FieldType.IsArray || SerializedFields.ListElement(f.FieldType) != null))
                        f.SetValue(fresh, Make(f.FieldType, f.Name, owner, depth + 1));
                }
                return fresh;
            }
            if (typeof(Object).IsAssignableFrom(ft))
            {
                if (ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
                var o = (Object)Activator.CreateInstance(ft, true);
                o.name = name;
                return o;
            }
            if (depth < MaxDepth && SerializedFields.IsSerializableClass(ft) && !ft.IsValueType
                && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var o = Activator.CreateInstance(ft, true);
                FillFields(o, owner, depth + 1);
                return o;
            }
            return null;
        }

        private static GameObject Child(string name, GameObject owner, bool rect)
        {
            var go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go;
        }
    }
}
