// Stand-in for the Unity engine's TextAsset: a file's text and bytes, as Resources.Load gives it.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        public TextAsset() : this("") { }

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }

        internal TextAsset(byte[] bytes) { _bytes = bytes; }

        public string text { get { return Encoding.UTF8.GetString(_bytes); } }

        public byte[] bytes { get { return _bytes; } }

        public override string ToString() { return text; }
    }
}
