/*
 * The part of LocalizationUtils that shapes Arabic text for display through ArabicSupport's fixer.
 */
using ArabicSupport;
using UnityEngine;

public static partial class LocalizationUtils
{
    public static string FixArabicString(string value, bool debug)
    {
        string result = ArabicFixer.Fix(value);
        if (debug)
        {
            Debug.LogFormat("Arabic text fixed: {0} -> {1}", value, result);
        }
        return result;
    }
}
