/*
 * Adds fields to a SimpleJSON object only when they carry a value, or escapes a string before
 * adding it.
 */
using SimpleJSON;

public static class JSONExtensions
{
    /// <summary>
    /// Null is passed through unescaped, so Escape never receives it.
    /// </summary>
    public static void AddFieldEscaped(this JSONObject json, string name, string value) =>
        json.AddField(name, value == null ? value : JSONNode.Escape(value));

    public static void AddFieldIfNotZero(this JSONObject json, string name, int value)
    {
        if (value != 0)
        {
            json.AddField(name, value);
        }
    }

    /// <summary>
    /// The comparison is exact: 0 and -0 are skipped, but 0.0001 or NaN is written.
    /// </summary>
    public static void AddFieldIfNotZero(this JSONObject json, string name, float value)
    {
        if (value != 0)
        {
            json.AddField(name, value);
        }
    }

    public static void AddFieldIfTrue(this JSONObject json, string name, bool value)
    {
        if (value)
        {
            json.AddField(name, value);
        }
    }

    /// <summary>
    /// Null and empty strings are skipped, but whitespace-only text is still written.
    /// </summary>
    public static void AddFieldIfNotNullAndNotEmpty(this JSONObject json, string name, string value)
    {
        if (!string.IsNullOrEmpty(value))
        {
            json.AddField(name, value);
        }
    }
}
