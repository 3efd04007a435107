// Stand-in for the Unity engine's Scene: a loaded scene's name and build index.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string _name;
        private readonly int _buildIndex;
        private readonly bool _loaded;

        internal Scene(string name, int buildIndex, bool loaded)
        {
            _name = name;
            _buildIndex = buildIndex;
            _loaded = loaded;
        }

        public string name { get { return _name; } }

        public int buildIndex { get { return _buildIndex; } }

        public bool isLoaded { get { return _loaded; } }

        public string path { get { return "Assets/Scenes/" + _name + ".unity"; } }

        public bool IsValid() { return !string.IsNullOrEmpty(_name); }

        public int rootCount { get { return GetRootGameObjects().Length; } }

        public GameObject[] GetRootGameObjects() { return EngineHost.RootGameObjects().ToArray(); }

        /// <summary>
        /// Scenes are equal by name alone, so a loaded and an unloaded Scene with one name compare
        /// equal. Unity compares the scenes' handles.
        /// </summary>
        public static bool operator ==(Scene a, Scene b) { return a._name == b._name; }

        public static bool operator !=(Scene a, Scene b) { return !(a == b); }

        public override bool Equals(object other) { return other is Scene && this == (Scene)other; }

        public override int GetHashCode() { return (_name ?? "").GetHashCode(); }
    }
}
