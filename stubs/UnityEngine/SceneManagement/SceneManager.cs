// Stand-in for the Unity engine's SceneManager. Scenes are not written: when the game loads one, the
// stand-in clears the old scene's objects (not those kept by DontDestroyOnLoad) at the end of the frame
// and asks the host (the player) to create that scene's root object, beside the scene's main camera
// (tagged MainCamera), then raises sceneLoaded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly List<PendingLoad> Pending = new List<PendingLoad>();
        private static Scene _active = new Scene("", -1, true);

        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static event UnityEngine.Events.UnityAction<Scene> sceneUnloaded;

        public static event UnityEngine.Events.UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>
        /// Always 1, even after additive loads, and GetSceneAt gives the active scene for any
        /// index. Unity counts every loaded scene.
        /// </summary>
        public static int sceneCount { get { return 1; } }

        public static int sceneCountInBuildSettings { get { return EngineHost.BuildScenes.Count; } }

        public static Scene GetActiveScene() { return _active; }

        public static Scene GetSceneByName(string name)
        {
            return _active.name == name ? _active : new Scene(name, EngineHost.BuildScenes.IndexOf(name), false);
        }

        public static Scene GetSceneAt(int index) { return _active; }

        /// <summary>
        /// The active scene never changes here: the result is true only for the scene already
        /// active. Unity makes any loaded scene active.
        /// </summary>
        public static bool SetActiveScene(Scene scene) { return scene.name == _active.name; }

        internal static Scene SceneOf(GameObject go) { return _active; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(sceneName, mode); }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single); }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(NameOf(sceneBuildIndex), mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(sceneName, mode); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(NameOf(sceneBuildIndex)); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadSceneAsync(NameOf(sceneBuildIndex), mode); }

        /// <summary>
        /// Finishes at once and destroys no objects. Unity removes the unloaded scene's objects
        /// first.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new SceneOperation();
            op.Finish();
            var h = sceneUnloaded;
            if (h != null) h(new Scene(sceneName, EngineHost.BuildScenes.IndexOf(sceneName), false));
            return op;
        }

        private static string NameOf(int index)
        {
            return index >= 0 && index < EngineHost.BuildScenes.Count ? EngineHost.BuildScenes[index] : index.ToString();
        }

        private static AsyncOperation Queue(string name, LoadSceneMode mode)
        {
            var op = new SceneOperation();
            op.progress = 0.9f;
            Pending.Add(new PendingLoad { Name = name, Mode = mode, Operation = op });
            return op;
        }

        // Called by the engine host at the end of each frame.
        internal static void LoadPending()
        {
            foreach (var load in Pending.ToArray())
            {
                if (!load.Operation.allowSceneActivation) continue;
                Pending.Remove(load);
                Load(load);
            }
        }

        private static void Load(PendingLoad load)
        {
            var old = _active;
            if (load.Mode == LoadSceneMode.Single)
            {
                foreach (var go in EngineHost.RootGameObjects().Where(g => !g.keptOnLoad))
                    EngineHost.DestroyNow(go);
                var u = sceneUnloaded;
                if (u != null && old.name != "") u(old);
                _active = new Scene(load.Name, EngineHost.BuildScenes.IndexOf(load.Name), true);
                Time.levelLoadTime = Time.time;
            }
            // A scene has its main camera, as a new scene made in the editor has.
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            // An unknown scene still gets its camera, completes and raises sceneLoaded after the
            // error. In Unity nothing is loaded then and no event follows.
            bool known = EngineHost.SceneStarter != null && EngineHost.SceneStarter(load.Name);
            if (!known) Debug.LogError("Scene '" + load.Name + "' couldn't be loaded because it has not been added to the build settings");
            load.Operation.Finish();
            var h = sceneLoaded;
            if (h != null) h(new Scene(load.Name, EngineHost.BuildScenes.IndexOf(load.Name), true), load.Mode);
            var c = activeSceneChanged;
            if (c != null && load.Mode == LoadSceneMode.Single) c(old, _active);
        }

        internal static void Reset()
        {
            Pending.Clear();
            _active = new Scene("", -1, true);
        }

        private sealed class PendingLoad
        {
            public string Name;
            public LoadSceneMode Mode;
            public SceneOperation Operation;
        }

        private sealed class SceneOperation : AsyncOperation
        {
            internal void Finish() { Complete(); }
        }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
