// Stand-in for the JSONObject library's JSONObject (global namespace; the game's files name it beside
// SimpleJSON): builds a JSON object or array field by field (AddField, Add) and writes it with ToString.
// A string is written as given, between quotes: a caller escapes it first where it must
// (JSONNode.Escape). A new JSONObject is null until a field or item is added. A JSONObject made from a text
// parses it (Newtonsoft.Json), and its fields and items are read back (type, keys, list, str, n, b,
// HasField, GetField); a text that is no JSON makes a null one.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// A node keeps its type and, for an object or array, two parallel lists in which keys[i] names
/// list[i]; an array's keys stay empty. A scalar keeps its text in _text, which WriteTo prints as
/// is and str, n and b decode. Parsing and the From conversion used by AddField both build this
/// shape. AddField appends without checking names, so a repeated name is written twice and GetField
/// finds the first.
/// </summary>
public class JSONObject
{
    public enum Type
    {
        NULL,
        STRING,
        NUMBER,
        OBJECT,
        ARRAY,
        BOOL,
        BAKED
    }

    private Type _type;

    public Type type { get { return _type; } private set { _type = value; } }

    public List<string> keys { get { return _keys; } }

    public List<JSONObject> list { get { return _list; } }

    public string str { get { return type == Type.STRING ? _text : null; } }

    public float n { get { return type == Type.NUMBER ? float.Parse(_text, CultureInfo.InvariantCulture) : 0f; } }

    public bool b { get { return type == Type.BOOL && _text == "true"; } }

    private readonly List<string> _keys = new List<string>();
    private readonly List<JSONObject> _list = new List<JSONObject>();
    private string _text;

    public JSONObject()
    {
    }

    public JSONObject(Type t)
    {
        type = t;
    }

    /// <summary>
    /// maxDepth, storeExcessLevels and strict are ignored, and any valid JSON is read to full depth
    /// by Newtonsoft.Json, whereas the library uses them to bound and check its own parse.
    /// </summary>
    public JSONObject(string str, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
    {
        Newtonsoft.Json.Linq.JToken token;
        try { token = Newtonsoft.Json.Linq.JToken.Parse(str ?? ""); }
        catch (Newtonsoft.Json.JsonException) { return; }
        Read(token);
    }

    private void Read(Newtonsoft.Json.Linq.JToken token)
    {
        switch (token.Type)
        {
            case Newtonsoft.Json.Linq.JTokenType.Object:
                type = Type.OBJECT;
                foreach (var property in ((Newtonsoft.Json.Linq.JObject)token).Properties())
                {
                    var field = new JSONObject();
                    field.Read(property.Value);
                    _keys.Add(property.Name);
                    _list.Add(field);
                }
                break;
            case Newtonsoft.Json.Linq.JTokenType.Array:
                type = Type.ARRAY;
                foreach (var item in token)
                {
                    var element = new JSONObject();
                    element.Read(item);
                    _list.Add(element);
                }
                break;
            case Newtonsoft.Json.Linq.JTokenType.Integer:
            case Newtonsoft.Json.Linq.JTokenType.Float:
                type = Type.NUMBER;
                _text = System.Convert.ToString(((Newtonsoft.Json.Linq.JValue)token).Value, CultureInfo.InvariantCulture);
                break;
            case Newtonsoft.Json.Linq.JTokenType.Boolean:
                type = Type.BOOL;
                _text = (bool)token ? "true" : "false";
                break;
            case Newtonsoft.Json.Linq.JTokenType.Null:
                break;
            default:
                type = Type.STRING;
                _text = (string)token;
                break;
        }
    }

    public bool HasField(string name)
    {
        return type == Type.OBJECT && _keys.Contains(name);
    }

    public JSONObject GetField(string name)
    {
        int index = type == Type.OBJECT ? _keys.IndexOf(name) : -1;
        return index >= 0 ? _list[index] : null;
    }

    public JSONObject this[string name]
    {
        get { return GetField(name); }
    }

    private static JSONObject Text(Type t, string text)
    {
        return new JSONObject(t) { _text = text };
    }

    private static JSONObject From(object value)
    {
        switch (value)
        {
            case null:
                return new JSONObject();
            case JSONObject obj:
                return obj;
            case string s:
                return Text(Type.STRING, s);
            case bool b:
                return Text(Type.BOOL, b ? "true" : "false");
            case float f:
                return Number(f);
            case double d:
                return Number(d);
            case System.Enum e:
                return Text(Type.NUMBER, System.Convert.ToInt64(e).ToString(CultureInfo.InvariantCulture));
            case SimpleJSON.JSONNode node:
                return Text(Type.BAKED, node.ToString());
            case System.IConvertible c when c.GetTypeCode() != System.TypeCode.Char && c.GetTypeCode() != System.TypeCode.DateTime:
                return Text(Type.NUMBER, c.ToString(CultureInfo.InvariantCulture));
            default:
                return Text(Type.STRING, value.ToString());
        }
    }

    private static JSONObject Number(double d)
    {
        if (double.IsNaN(d) || double.IsInfinity(d))
            return new JSONObject();
        return Text(Type.NUMBER, d.ToString("R", CultureInfo.InvariantCulture));
    }

    public void Add(JSONObject obj)
    {
        if (type == Type.NULL)
            type = Type.ARRAY;
        if (type == Type.ARRAY || type == Type.OBJECT)
        {
            if (type == Type.OBJECT)
                _keys.Add(_list.Count.ToString(CultureInfo.InvariantCulture));
            _list.Add(obj ?? new JSONObject());
        }
    }

    public void AddField(string name, JSONObject obj)
    {
        if (type == Type.NULL)
            type = Type.OBJECT;
        if (type == Type.ARRAY)
        {
            Add(obj);
            return;
        }
        if (type != Type.OBJECT)
            return;
        _keys.Add(name);
        _list.Add(obj ?? new JSONObject());
    }

    public void AddField(string name, string val)
    {
        AddField(name, From(val));
    }

    public void AddField(string name, int val)
    {
        AddField(name, From(val));
    }

    public void AddField(string name, long val)
    {
        AddField(name, From(val));
    }

    public void AddField(string name, float val)
    {
        AddField(name, From(val));
    }

    public void AddField(string name, bool val)
    {
        AddField(name, From(val));
    }

    public void AddField(string name, object val)
    {
        AddField(name, From(val));
    }

    public override string ToString()
    {
        var sb = new StringBuilder();
        WriteTo(sb);
        return sb.ToString();
    }

    private void WriteTo(StringBuilder sb)
    {
        switch (type)
        {
            case Type.OBJECT:
                sb.Append('{');
                for (int i = 0; i < _list.Count; i++)
                {
                    if (i > 0)
                        sb.Append(',');
                    sb.Append('"').Append(_keys[i]).Append("\":");
                    _list[i].WriteTo(sb);
                }
                sb.Append('}');
                break;
            case Type.ARRAY:
                sb.Append('[');
                for (int i = 0; i < _list.Count; i++)
                {
                    if (i > 0)
                        sb.Append(',');
                    _list[i].WriteTo(sb);
                }
                sb.Append(']');
                break;
            case Type.STRING:
                sb.Append('"').Append(_text).Append('"');
                break;
            case Type.NULL:
                sb.Append("null");
                break;
            default:
                sb.Append(_text);
                break;
        }
    }
}
