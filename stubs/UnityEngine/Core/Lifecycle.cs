// Part of the Unity engine stand-in: the script lifecycle. Adds components (with their required
// components and the placeholders for their serialized fields), and calls Awake, OnEnable, OnDisable
// and OnDestroy as objects are added, activated, enabled and destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the script lifecycle by reflection: a component is added after its required components,
    /// and Awake then OnEnable run only while its object is active in the hierarchy; later
    /// activation and enable changes call OnEnable or OnDisable over the active subtree, and
    /// message methods are found by name up the base classes and cached per type.
    /// </summary>
    internal static class Lifecycle
    {
        private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go.destroyed) return null;
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform)) go.UseRectTransform();
                return go.transform;
            }
            if (type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("Cannot add component of abstract type " + type.Name);
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && !t.IsAbstract && go.GetComponent(t) == null) AddComponent(go, t);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            go.Attach(c);
            var mb = c as MonoBehaviour;
            if (mb != null) EngineHost.behaviours.Add(mb);
            // The engine leaves an unwired object reference field null, but here each such field
            // gets a placeholder, and this happens before Awake runs.
            Placeholders.Fill(c);
            if (mb != null && go.activeInHierarchy) Activate(mb);
            return c;
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
        {
            if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Call(mb, "OnDisable");
            }
            if (stopCoroutines) mb.StopAllCoroutines();
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now == was) return;
            foreach (var t in ActiveSubtree(go))
            {
                foreach (var mb in t.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (now) Activate(mb);
                    else Deactivate(mb, true);
                }
            }
        }

        // The object and those of its descendants whose own active flag is set.
        internal static IEnumerable<GameObject> ActiveSubtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
            {
                if (!child.gameObject.activeSelf) continue;
                foreach (var g in ActiveSubtree(child.gameObject)) yield return g;
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || mb.destroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabledFlag) Activate(mb);
            else Deactivate(mb, false);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = (type, name);
            MethodInfo found;
            if (Methods.TryGetValue(key, out found)) return found;
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(Instance).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0)
                        ?? t.GetMethods(Instance).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 1);
                if (found != null) break;
            }
            Methods[key] = found;
            return found;
        }

        // Calls a message method (Awake, Update, ...) if the object's class has one.
        internal static void Call(Object target, string name)
        {
            var m = FindMethod(target.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return;
            Invoke(target, m, null);
        }

        internal static bool CallByName(Object target, string name, object value)
        {
            var m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            Invoke(target, m, m.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }

        private static void Invoke(Object target, MethodInfo m, object[] args)
        {
            try
            {
                var result = m.Invoke(target, args);
                var routine = result as IEnumerator;
                var mb = target as MonoBehaviour;
                if (routine != null && mb != null && !mb.destroyed) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        internal static Type FindType(string name)
        {
            Type t;
            if (Types.TryGetValue(name, out t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Game" ? 0 : 1))
            {
                Type[] all;
                try { all = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name);
                if (t != null) break;
            }
            Types[name] = t;
            return t;
        }
    }
}
