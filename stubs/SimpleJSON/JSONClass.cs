// Stand-in for SimpleJSON's JSONClass: a JSON object, its members kept in the order they were added.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    /// <summary>
    /// By position a member here reads as null and cannot be set; SimpleJSON's JSONClass also
    /// indexes its members by position.
    /// </summary>
    public class JSONClass : JSONNode
    {
        private readonly List<string> _keys = new List<string>();
        private readonly Dictionary<string, JSONNode> _members = new Dictionary<string, JSONNode>();

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode node;
                return aKey != null && _members.TryGetValue(aKey, out node) ? node : new JSONLazy(this, aKey);
            }
            set
            {
                if (!_members.ContainsKey(aKey))
                    _keys.Add(aKey);
                _members[aKey] = value ?? new JSONData(null, false);
            }
        }

        public override int Count
        {
            get { return _keys.Count; }
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < _keys.Count; i++)
            {
                if (i > 0)
                    sb.Append(',');
                sb.Append('"').Append(Escape(_keys[i])).Append("\":");
                _members[_keys[i]].WriteTo(sb);
            }
            sb.Append('}');
        }
    }
}
