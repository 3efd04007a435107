// Stand-in for MiniJSON's Json (namespace MiniJSON, and the copy that the Facebook SDK ships as
// Facebook.MiniJSON): Deserialize turns JSON text into Dictionary<string, object>, List<object>, long,
// double, string, bool and null (null for text that isn't JSON); Serialize writes such values (and any
// IDictionary, IEnumerable, number, enum or other object as its string) as JSON text. Hands on to
// Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Linq;
using NJ = Newtonsoft.Json;

namespace MiniJSON
{
    /// <summary>
    /// Deserialize reads one JSON value into plain .NET values by recursing over Newtonsoft tokens,
    /// and an integer token that Newtonsoft read as a long stays a long. Serialize walks a value
    /// the other way and tries its cases in order, so a string is written as a string before the
    /// IEnumerable case could take it as characters, and a dictionary becomes an object before it
    /// could be taken as a list.
    /// </summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            try
            {
                using (var reader = new NJ.JsonTextReader(new StringReader(json)))
                {
                    reader.DateParseHandling = NJ.DateParseHandling.None;
                    return FromToken(JToken.ReadFrom(reader));
                }
            }
            catch (NJ.JsonException)
            {
                return null;
            }
        }

        private static object FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (var property in ((JObject)token).Properties())
                        dict[property.Name] = FromToken(property.Value);
                    return dict;
                case JTokenType.Array:
                    var list = new List<object>();
                    foreach (var item in (JArray)token)
                        list.Add(FromToken(item));
                    return list;
                case JTokenType.Integer:
                    var value = ((JValue)token).Value;
                    return value is long ? value : (object)Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case JTokenType.Float:
                    return Convert.ToDouble(((JValue)token).Value, CultureInfo.InvariantCulture);
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }

        public static string Serialize(object obj)
        {
            var text = new StringWriter(CultureInfo.InvariantCulture);
            using (var writer = new NJ.JsonTextWriter(text))
                Write(writer, obj);
            return text.ToString();
        }

        private static void Write(NJ.JsonTextWriter writer, object value)
        {
            switch (value)
            {
                case null:
                    writer.WriteNull();
                    break;
                case string s:
                    writer.WriteValue(s);
                    break;
                case bool b:
                    writer.WriteValue(b);
                    break;
                case char c:
                    writer.WriteValue(c.ToString());
                    break;
                case float f:
                    writer.WriteValue(f);
                    break;
                case double d:
                    writer.WriteValue(d);
                    break;
                case decimal m:
                    writer.WriteValue(m);
                    break;
                // An enum is written as its number, whereas MiniJSON writes it as its name.
                case Enum e:
                    writer.WriteValue(Convert.ToInt64(e));
                    break;
                case IDictionary dict:
                    writer.WriteStartObject();
                    foreach (DictionaryEntry entry in dict)
                    {
                        writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                        Write(writer, entry.Value);
                    }
                    writer.WriteEndObject();
                    break;
                case IEnumerable list:
                    writer.WriteStartArray();
                    foreach (var item in list)
                        Write(writer, item);
                    writer.WriteEndArray();
                    break;
                case IConvertible number when number.GetTypeCode() != TypeCode.DateTime:
                    writer.WriteValue(Convert.ToInt64(number, CultureInfo.InvariantCulture));
                    break;
                default:
                    writer.WriteValue(value.ToString());
                    break;
            }
        }
    }
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            return global::MiniJSON.Json.Deserialize(json);
        }

        public static string Serialize(object obj)
        {
            return global::MiniJSON.Json.Serialize(obj);
        }
    }
}
