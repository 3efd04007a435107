// Stand-in for the Unity engine's Material and Shader: named shader properties kept as set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public Material() { }

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            foreach (var p in source._properties) _properties[p.Key] = p.Value;
        }

        public Shader shader { get; set; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public int renderQueue { get; set; }

        private T Get<T>(string name, T fallback)
        {
            object v;
            return _properties.TryGetValue(name, out v) && v is T ? (T)v : fallback;
        }

        /// <summary>
        /// True only for properties set on this material or copied into it, where Unity reports the
        /// properties its shader declares.
        /// </summary>
        public bool HasProperty(string name) { return _properties.ContainsKey(name); }

        public void SetColor(string name, Color value) { _properties[name] = value; }

        public Color GetColor(string name) { return Get(name, Color.white); }

        public void SetFloat(string name, float value) { _properties[name] = value; }

        public void SetFloat(int nameID, float value) { SetFloat(Shader.NameOf(nameID), value); }

        public float GetFloat(string name) { return Get(name, 0f); }

        public void SetInt(string name, int value) { _properties[name] = value; }

        public int GetInt(string name) { return Get(name, 0); }

        public void SetVector(string name, Vector4 value) { _properties[name] = value; }

        public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }

        public void SetTexture(string name, Texture value) { _properties[name] = value; }

        public Texture GetTexture(string name) { return Get<Texture>(name, null); }

        public void SetTextureOffset(string name, Vector2 value) { _properties[name + "_ST.offset"] = value; }

        public void SetTextureScale(string name, Vector2 value) { _properties[name + "_ST.scale"] = value; }

        public void CopyPropertiesFromMaterial(Material source)
        {
            foreach (var p in source._properties) _properties[p.Key] = p.Value;
        }

        public void EnableKeyword(string keyword) { _properties["keyword:" + keyword] = true; }

        public void DisableKeyword(string keyword) { _properties.Remove("keyword:" + keyword); }

        public bool IsKeywordEnabled(string keyword) { return _properties.ContainsKey("keyword:" + keyword); }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Gives a new shader for any name, where Unity returns null when no shader has that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        private static readonly System.Collections.Generic.Dictionary<int, string> _names = new System.Collections.Generic.Dictionary<int, string>();

        public static int PropertyToID(string name)
        {
            int id = name.GetHashCode();
            _names[id] = name;
            return id;
        }

        internal static string NameOf(int nameID)
        {
            string name;
            return _names.TryGetValue(nameID, out name) ? name : nameID.ToString();
        }
    }
}
