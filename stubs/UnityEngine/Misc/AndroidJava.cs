// Stand-in for the Unity engine's Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy):
// there is no Android runtime here, so no Java class or object is ever reached. Objects are made but
// stay empty; a call or field that answers a Java object (the current activity, its intent, an intent's
// builder calls) answers an empty one named after where it came from, other calls the type's default
// (null for strings), and each call that returns nothing or an object is logged as the device's side
// would receive it (e.g. a local notification scheduled, a share intent started).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        internal string className { get; }

        public void Call(string methodName, params object[] args) { Received(methodName, args); }

        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, true, args); }

        public void CallStatic(string methodName, params object[] args) { Received(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, true, args); }

        public T Get<T>(string fieldName) { return Answer<T>(fieldName, false, null); }

        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, false, null); }

        public void Dispose() { }

        public override string ToString() { return className; }

        private T Answer<T>(string name, bool call, object[] args)
        {
            if (typeof(T) != typeof(AndroidJavaObject)) return default(T);
            if (call) Received(name, args);
            return (T)(object)new AndroidJavaObject(className + "." + name + (call ? "()" : ""));
        }

        private void Received(string methodName, object[] args)
        {
            Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        internal string javaInterface { get; }
    }
}
