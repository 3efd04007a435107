// Stand-in for the Unity engine's Font, AudioClip and Mesh assets: blank, named assets.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font() { }

        public Font(string name) { this.name = name; }

        public int fontSize { get; set; } = 14;

        // The distance between lines at the font's size, in the UI stand-in's text metrics.
        public int lineHeight { get { return Mathf.RoundToInt(fontSize * TextMetrics.LineHeight); } }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; set; }

        public int samples { get; set; }

        public int channels { get; set; } = 1;

        public int frequency { get; set; } = 44100;
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        public int[] triangles { get; set; } = new int[0];

        public Vector2[] uv { get; set; } = new Vector2[0];

        public Color[] colors { get; set; } = new Color[0];

        public Bounds bounds { get; set; }

        public int vertexCount { get { return vertices.Length; } }

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
            colors = new Color[0];
        }

        public void RecalculateBounds() { }

        public void RecalculateNormals() { }
    }
}
