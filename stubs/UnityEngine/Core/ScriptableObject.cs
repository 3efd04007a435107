// Stand-in for the Unity engine's ScriptableObject: a data asset. CreateInstance calls its Awake and
// OnEnable; the assets that ship under Resources/ are loaded from JSON of their serialized fields.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Lifecycle.Call(so, "Awake");
            Lifecycle.Call(so, "OnEnable");
            return so;
        }

        public static ScriptableObject CreateInstance(string className)
        {
            var t = Lifecycle.FindType(className);
            return t == null ? null : CreateInstance(t);
        }

        public void SetDirty() { }
    }
}
