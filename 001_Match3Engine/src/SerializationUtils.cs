/*
 * Wraps GameDevWare Json with one shared SerializationContext that leaves type information out of
 * the output. Serialize and Deserialize create this context the first time either one is called,
 * and every later call reuses it.
 */
using System.Text;
using UnityEngine;
using GameDevWare.Serialization;

public static class SerializationUtils
{
    static SerializationContext _serializationContext;

    /// <summary>
    /// A string is returned unchanged instead of being written as a quoted JSON string.
    /// </summary>
    public static string SerializeIfNotString<T>(T value)
    {
        if (value is string)
        {
            return value.ToString();
        }
        return Serialize(value);
    }

    public static string Serialize<T>(T value)
    {
        if (_serializationContext == null)
            CreateSerializationContext();
        return Json.SerializeToString(value, _serializationContext);

    }

    public static string Serialize<T>(T value, StringBuilder sb)
    {
        // Empties the caller's builder first, so whatever it held before is discarded and only
        // this value remains in it.
        sb.Length = 0;
        if (_serializationContext == null)
            CreateSerializationContext();
        var writer = new JsonStringBuilderWriter(sb, _serializationContext);
        writer.WriteValue(value, typeof(T));
        writer.Flush();
        return writer.ToString();
    }

    public static T Deserialize<T>(string value)
    {
        if (_serializationContext == null)
            CreateSerializationContext();
        return Json.Deserialize<T>(value, _serializationContext);
    }

    static void CreateSerializationContext()
    {
        _serializationContext = new SerializationContext
        {
            Encoding = Json.DefaultEncoding,
            Options = SerializationOptions.SuppressTypeInformation
        };
    }
}
