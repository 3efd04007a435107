// Stand-in for SimpleJSON's JSONNode and JSON: the base of a parsed JSON tree (objects, arrays, values)
// with indexers by key and by position, typed views (AsInt, AsFloat, AsBool, ...), Parse and ToString
// as JSON text. A key or position that is missing reads as a node that equals null and whose values are
// empty; setting a value on it adds it to the object or array that it was read from. Parsing hands on to
// Newtonsoft.Json.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;
using NJ = Newtonsoft.Json;

namespace SimpleJSON
{
    public abstract class JSONNode
    {
        public virtual JSONNode this[string aKey]
        {
            // Reading by key or position from a plain value gives a detached node equal to null,
            // where SimpleJSON returns null; what is set on it goes nowhere.
            get { return new JSONLazy(null, aKey); }
            set { }
        }

        public virtual JSONNode this[int aIndex]
        {
            get { return new JSONLazy(null, null); }
            set { }
        }

        public virtual string Value
        {
            get { return ""; }
            set { }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual int AsInt
        {
            get { return (int)AsDouble; }
            set { Assign(value.ToString(CultureInfo.InvariantCulture), false); }
        }

        public virtual float AsFloat
        {
            get { return (float)AsDouble; }
            set { Assign(value.ToString("R", CultureInfo.InvariantCulture), false); }
        }

        public virtual double AsDouble
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
            }
            set { Assign(value.ToString("R", CultureInfo.InvariantCulture), false); }
        }

        public virtual bool AsBool
        {
            get
            {
                bool b;
                // Text neither true nor false is true here only when it reads as a nonzero number,
                // so "0" and "abc" give false; SimpleJSON gives true for any non-empty text.
                return bool.TryParse(Value, out b) ? b : AsDouble != 0.0;
            }
            set { Assign(value ? "true" : "false", false); }
        }

        public virtual JSONClass AsObject
        {
            get { return this as JSONClass; }
        }

        public virtual JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        // Sets this node to a plain value: the text as it is written, quoted or not.
        internal virtual void Assign(string text, bool quoted)
        {
        }

        internal abstract void WriteTo(StringBuilder sb);

        internal virtual bool IsNull
        {
            get { return false; }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            WriteTo(sb);
            return sb.ToString();
        }

        public static JSONNode Parse(string aJSON)
        {
            // Empty or blank text gives a node equal to null; SimpleJSON's own parser returns null
            // itself.
            if (string.IsNullOrWhiteSpace(aJSON))
                return new JSONLazy(null, null);
            using (var reader = new NJ.JsonTextReader(new StringReader(aJSON)))
            {
                reader.DateParseHandling = NJ.DateParseHandling.None;
                return FromToken(JToken.ReadFrom(reader));
            }
        }

        private static JSONNode FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var obj = new JSONClass();
                    foreach (var property in ((JObject)token).Properties())
                        obj[property.Name] = FromToken(property.Value);
                    return obj;
                case JTokenType.Array:
                    var array = new JSONArray();
                    foreach (var item in (JArray)token)
                        array.Add(FromToken(item));
                    return array;
                case JTokenType.String:
                    return new JSONData((string)token);
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return new JSONData(null, false);
                case JTokenType.Boolean:
                    return new JSONData((bool)token ? "true" : "false", false);
                default:
                    return new JSONData(token.ToString(NJ.Formatting.None), false);
            }
        }

        public static string Escape(string aText)
        {
            var sb = new StringBuilder(aText.Length + 8);
            foreach (char c in aText)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public static implicit operator string(JSONNode d)
        {
            return d is null ? null : d.Value;
        }

        // A missing node and a JSON null equal null; a value equals a string of its text.
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b))
                return true;
            bool aNull = a is null || a.IsNull;
            // A string is compared by text here, so a value "5" equals "5"; SimpleJSON compares
            // such a pair by reference and gives false.
            if (b is string)
                return !aNull && a.Value == (string)b;
            bool bNull = b is null || (b is JSONNode n && n.IsNull);
            return aNull && bNull;
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }
}
