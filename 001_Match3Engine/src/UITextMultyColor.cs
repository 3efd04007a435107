/*
 * Builds rich-text strings in which each part is preceded by a color tag made from a hex string
 * such as these constants.
 */
using System;
using System.Collections.Generic;

public static class UITextMultyColor
{
    public const string COLOR_WHITE_KEY = "#FFFFFF";
    public const string COLOR_BROWN_KEY = "#C15A3C";
    public const string COLOR_RED_KEY = "#FF0000";
    public const string COLOR_LIGHT_RED_KEY = "#FE4B06";

    public static string GetStringWithColorKeys(KeyValuePair<string, string> firstPartData, KeyValuePair<string, string> secondPartData)
    {
        // For example, ("Hi ", "#FFFFFF") and ("5", "#FF0000") give "<color=#FFFFFF>Hi
        // <color=#FF0000>5".
        return UITextMultyColor.GetTagFromColor(firstPartData.Value) + firstPartData.Key + UITextMultyColor.GetTagFromColor(secondPartData.Value) + secondPartData.Key;
    }

    public static string GetTagFromColor(string color)
    {
        string colorTag;
        colorTag = "<color=key>";
        // Only the template is searched, so the color text is inserted unchanged.
        return colorTag.Replace("key", color);
    }
}
