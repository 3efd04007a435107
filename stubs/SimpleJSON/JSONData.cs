// Stand-in for SimpleJSON's JSONData: a JSON string, number, boolean or null, kept as its text. Also the
// node that a missing key or position reads as (JSONLazy): it equals null, and setting a value on it
// adds that value to the object or array it came from.
using System.Text;

namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        private string _text;
        private bool _quoted;

        public JSONData(string aData)
        {
            _text = aData;
            _quoted = aData != null;
        }

        internal JSONData(string text, bool quoted)
        {
            _text = text;
            _quoted = quoted;
        }

        public override string Value
        {
            get { return _text; }
            set { Assign(value, value != null); }
        }

        internal override bool IsNull
        {
            get { return _text == null; }
        }

        internal override void Assign(string text, bool quoted)
        {
            _text = text;
            _quoted = quoted;
        }

        internal override void WriteTo(StringBuilder sb)
        {
            if (_text == null)
                sb.Append("null");
            else if (_quoted)
                sb.Append('"').Append(Escape(_text)).Append('"');
            else
                sb.Append(_text);
        }
    }

    internal sealed class JSONLazy : JSONNode
    {
        private readonly JSONNode _parent;
        private readonly string _key;

        internal JSONLazy(JSONNode parent, string key)
        {
            _parent = parent;
            _key = key;
        }

        public override string Value
        {
            get { return null; }
            set { Assign(value, value != null); }
        }

        internal override bool IsNull
        {
            get { return true; }
        }

        public override JSONClass AsObject
        {
            get { return Attach(new JSONClass()); }
        }

        public override JSONArray AsArray
        {
            get { return Attach(new JSONArray()); }
        }

        internal override void Assign(string text, bool quoted)
        {
            Attach(new JSONData(text, quoted));
        }

        private T Attach<T>(T node) where T : JSONNode
        {
            if (_parent is JSONClass obj)
                obj[_key] = node;
            else if (_parent is JSONArray array)
                array.Add(node);
            return node;
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append("null");
        }
    }
}
