// Part of the Unity engine stand-in: the host's side of the engine. It keeps the live objects and runs a
// frame as the engine's player loop does (Start, Update, Invoke, coroutines, LateUpdate, end of frame,
// pending destroys and scene loads). The stand-in player and the tests call it; the game does not.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> PendingDestroys = new List<KeyValuePair<Object, float>>();

        // The length of one frame in game seconds (the player runs 30 frames a second).
        public const float FrameTime = 1f / 30f;

        // Creates the root object of a scene by its name when the game loads it; false for an unknown scene.
        public static Func<string, bool> SceneStarter;

        // The scenes of the build, in build-index order.
        public static readonly List<string> BuildScenes = new List<string>();

        internal static void Register(GameObject go) { objects.Add(go); }

        public static IEnumerable<GameObject> AllGameObjects()
        {
            return objects.Where(g => !g.destroyed).ToArray();
        }

        public static IEnumerable<GameObject> RootGameObjects()
        {
            return objects.Where(g => !g.destroyed && g.transform.parent == null).ToArray();
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            PendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                var all = Subtree(go).ToArray();
                foreach (var g in all)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                        Lifecycle.Deactivate(mb, true);
                foreach (var g in all)
                {
                    foreach (var c in g.components.ToArray())
                    {
                        var mb = c as MonoBehaviour;
                        if (mb != null && mb.awoken) Lifecycle.Call(mb, "OnDestroy");
                        Forget(c);
                    }
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.DetachForDestroy();
                return;
            }
            var comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
                    return;
                }
                var mb = comp as MonoBehaviour;
                if (mb != null)
                {
                    Lifecycle.Deactivate(mb, true);
                    if (mb.awoken) Lifecycle.Call(mb, "OnDestroy");
                }
                Forget(comp);
                if (comp.gameObject != null) comp.gameObject.components.Remove(comp);
                return;
            }
            if (obj is ScriptableObject)
            {
                Lifecycle.Call(obj, "OnDisable");
                Lifecycle.Call(obj, "OnDestroy");
            }
            obj.destroyed = true;
        }

        private static void Forget(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        private static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Subtree(child.gameObject))
                    yield return g;
        }

        private static int _mainThread;

        // True on a thread other than the one that runs the frames (a task's continuation).
        internal static bool OffMainThread { get { return _mainThread != 0 && Environment.CurrentManagedThreadId != _mainThread; } }

        // Runs one frame of dt game seconds.
        public static void Frame(float dt = FrameTime)
        {
            _mainThread = Environment.CurrentManagedThreadId;
            Time.Advance(dt);
            Networking.MainThread.Pump();
            foreach (var mb in behaviours.ToArray())
            {
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Lifecycle.Call(mb, "Start");
                }
            }
            RunMessage("Update");
            DG.Tweening.DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
            RunInvokes();
            foreach (var c in coroutines.ToArray())
                if (c.Ready) c.Step();
            RunMessage("LateUpdate");
            foreach (var c in coroutines.ToArray())
                if (c.endOfFrame && !c.done) c.Step();
            coroutines.RemoveAll(c => c.done);
            DestroyPending();
            SceneManager.LoadPending();
            // The objects that the loaded scene's Awake calls destroyed go before the next frame's Start and Update.
            DestroyPending();
            Input.EndFrame();
        }

        private static void DestroyPending()
        {
            foreach (var d in PendingDestroys.ToArray())
            {
                if (d.Value > Time.time) continue;
                PendingDestroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        // Runs frames for the given game time.
        public static void RunFor(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < frames; i++)
            {
                Networking.HttpTransport.WaitForAnswers(TimeSpan.FromSeconds(10));
                Frame(FrameTime);
            }
        }

        private static void RunMessage(string message)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.started && mb.isActiveAndEnabled) Lifecycle.Call(mb, message);
        }

        private static void RunInvokes()
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.invokes.Count == 0 || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                foreach (var i in mb.invokes.ToArray())
                {
                    if (i.At > Time.time || !mb.invokes.Contains(i)) continue;
                    if (i.Repeat < 0f) mb.invokes.Remove(i);
                    else i.At += Mathf.Max(i.Repeat, FrameTime);
                    if (!Lifecycle.CallByName(mb, i.Method, null))
                        Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + i.Method + " couldn't be called.");
                }
            }
        }

        // The end of the program on a device: the application goes to the background
        // (OnApplicationPause(true)) and then quits (OnApplicationQuit); each active script hears both.
        public static void PauseAndQuit()
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.isActiveAndEnabled) Lifecycle.CallByName(mb, "OnApplicationPause", true);
            foreach (var mb in behaviours.ToArray())
                if (mb.isActiveAndEnabled) Lifecycle.Call(mb, "OnApplicationQuit");
        }

        // Destroys every object and clears the engine's state, as a new start of the program would.
        public static void Reset()
        {
            foreach (var go in RootGameObjects()) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            PendingDestroys.Clear();
            Networking.MainThread.Clear();
            DG.Tweening.DOTween.Clear();
            SceneManager.Reset();
            Time.Reset();
            Input.EndFrame();
            Application.ForgetObjectLogHandlers();
            Resources.Forget();
        }
    }
}
