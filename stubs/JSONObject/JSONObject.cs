// Stand-in for the JSONObject library's JSONObject (global namespace; the game's files name it beside
// SimpleJSON): builds a JSON object or array field by field (AddField, Add) and writes it with ToString.
// A string is written as given, between quotes: a caller escapes it first where it must
// (JSONNode.Escape). A new JSONObject is null until a field or item is added.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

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

    private Type type;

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
