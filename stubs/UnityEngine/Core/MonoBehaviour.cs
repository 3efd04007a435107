// Stand-in for the Unity engine's MonoBehaviour: the base of the game's scripts. The engine host calls
// their Awake, OnEnable, Start, Update, LateUpdate, OnDisable and OnDestroy; coroutines and Invoke
// run over the player's frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool onEnableCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            // Asked from another thread, it starts on the frames' thread, during the next frame.
            if (EngineHost.OffMainThread)
            {
                Networking.MainThread.Post(() => StartCoroutine(routine));
                // This stub returns null and starts the routine on a later frame, unlike Unity,
                // which throws when StartCoroutine is called from a thread other than the main
                // one.
                return null;
            }
            if (attachedTo == null || !attachedTo.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Lifecycle.FindMethod(GetType(), methodName);
            if (m == null) return null;
            var args = m.GetParameters().Length == 0 ? null : new[] { value };
            return StartCoroutine((IEnumerator)m.Invoke(this, args));
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in coroutines.ToArray())
                if (c.Root == routine) c.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines.ToArray())
                if (c.MethodName == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (var c in coroutines.ToArray()) c.Stop();
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new InvokeEntry(methodName, Time.time + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new InvokeEntry(methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke() { invokes.Clear(); }

        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Method == methodName); }

        public bool IsInvoking() { return invokes.Count > 0; }

        public bool IsInvoking(string methodName) { return invokes.Any(i => i.Method == methodName); }

        public static void print(object message) { Debug.Log(message); }

        internal class InvokeEntry
        {
            public readonly string Method;
            public float At;
            public readonly float Repeat;

            public InvokeEntry(string method, float at, float repeat)
            {
                Method = method;
                At = at;
                Repeat = repeat;
            }
        }
    }
}
