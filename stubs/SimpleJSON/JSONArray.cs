// Stand-in for SimpleJSON's JSONArray: a JSON array. Setting a position past the end appends.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    /// <summary>
    /// SimpleJSON's JSONArray can also be enumerated and have items removed; this one only indexes,
    /// counts, adds and writes.
    /// </summary>
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> _items = new List<JSONNode>();

        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < _items.Count ? _items[aIndex] : new JSONLazy(this, null); }
            set
            {
                if (aIndex >= 0 && aIndex < _items.Count)
                    _items[aIndex] = value ?? new JSONData(null, false);
                else
                    Add(value);
            }
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public void Add(JSONNode aItem)
        {
            _items.Add(aItem ?? new JSONData(null, false));
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < _items.Count; i++)
            {
                if (i > 0)
                    sb.Append(',');
                _items[i].WriteTo(sb);
            }
            sb.Append(']');
        }
    }
}
