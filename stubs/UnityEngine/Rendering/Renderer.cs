// Stand-in for the Unity engine's Renderer and its kinds (SpriteRenderer, MeshRenderer, SkinnedMeshRenderer,
// LineRenderer), MeshFilter and TextMesh: they keep what they are given (material, sorting, sprite,
// colours, points, text) and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool _enabled = true;
        private Material _material;
        private bool _ownMaterial;
        private string _sortingLayer = "Default";

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        public int sortingOrder { get; set; }

        public string sortingLayerName
        {
            get { return _sortingLayer; }
            set { _sortingLayer = string.IsNullOrEmpty(value) ? "Default" : value; }
        }

        public int sortingLayerID
        {
            get { return SortingLayers.NameToID(_sortingLayer); }
            set { _sortingLayer = SortingLayers.IDToName(value); }
        }

        public Material sharedMaterial
        {
            get { return _material; }
            set
            {
                _material = value;
                _ownMaterial = false;
            }
        }

        // The renderer's own copy of its shared material, made on first use as the engine does.
        public Material material
        {
            get
            {
                if (!_ownMaterial)
                {
                    var copy = _material != null ? new Material(_material) : new Material();
                    copy.name = (_material != null ? _material.name : "Default-Material") + " (Instance)";
                    _material = copy;
                    _ownMaterial = true;
                }
                return _material;
            }
            set
            {
                _material = value;
                _ownMaterial = true;
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        private static Material _default;

        public SpriteRenderer()
        {
            if (_default == null) _default = new Material { name = "Sprites-Default" };
            sharedMaterial = _default;
        }

        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;

        public bool flipX { get; set; }

        public bool flipY { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];

        public int positionCount
        {
            get { return _positions.Length; }
            set
            {
                var p = new Vector3[Mathf.Max(0, value)];
                System.Array.Copy(_positions, p, Mathf.Min(p.Length, _positions.Length));
                _positions = p;
            }
        }

        public void SetPositions(Vector3[] positions)
        {
            System.Array.Copy(positions, _positions, Mathf.Min(positions.Length, _positions.Length));
        }

        public Color startColor { get; set; } = Color.white;

        public Color endColor { get; set; } = Color.white;
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        // The engine hands out the filter's own mesh; here it is the shared one, made when there is none.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null) sharedMesh = new Mesh();
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    // The project's sorting layers: Default is 0; other names get the next ids as they are first used.
    internal static class SortingLayers
    {
        private static readonly List<string> Names = new List<string> { "Default" };

        internal static int NameToID(string name)
        {
            int i = Names.IndexOf(name);
            if (i < 0)
            {
                Names.Add(name);
                i = Names.Count - 1;
            }
            return i;
        }

        internal static string IDToName(int id) { return id >= 0 && id < Names.Count ? Names[id] : "Default"; }
    }
}
