/*
 * Helpers around Language: switching the language from the settings and refreshing every ILocalize
 * in the scene, plural forms of a text, and Arabic text. A plural form is the key with the form's
 * suffix (_one, _few, _many, _other: Russian counts one, few and many, the other languages one and
 * other); a sheet without that form gives the key's own text.
 */
using System;
using System.Linq;
using UnityEngine;

public static partial class LocalizationUtils
{
    public static void SwitchLanguage(string languageCode, Action onSwitched)
    {
        LanguageCode code;
        if (Enum.TryParse(languageCode, out code) && Language.SwitchLanguage(code))
        {
            UpdateILocalize();
            if (onSwitched != null)
            {
                onSwitched();
            }
        }
    }

    public static void UpdateILocalize()
    {
        foreach (ILocalize localize in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().OfType<ILocalize>())
        {
            localize.OnLanguageSwitch();
        }
    }

    public static string GetPluralized(string key, string sheetTitle, int count)
    {
        string pluralKey = key + "_" + GetPluralForm(count);
        return Language.Has(pluralKey, sheetTitle) ? Language.Get(pluralKey, sheetTitle) : Language.Get(key, sheetTitle);
    }

    public static string GetPluralizedFormat(string key, string sheetTitle, int count)
    {
        return string.Format(GetPluralized(key, sheetTitle, count), count);
    }

    public static bool IsCurrentLanguageArabic()
    {
        return Language.CurrentLanguage() == LanguageCode.AR;
    }

    public static bool IsArabic(string value)
    {
        return !string.IsNullOrEmpty(value) && value.Any(c => c >= '\u0600' && c <= '\u06FF' || c >= '\u0750' && c <= '\u077F'
                                                               || c >= '\uFB50' && c <= '\uFDFF' || c >= '\uFE70' && c <= '\uFEFF');
    }

    /// <summary>
    /// Right-to-left text is drawn reversed, so a left-to-right part is reversed before it goes in.
    /// </summary>
    public static string ReverseArabicString(string value)
    {
        char[] chars = value.ToCharArray();
        Array.Reverse(chars);
        return new string(chars);
    }

    private static string GetPluralForm(int count)
    {
        if (Language.CurrentLanguage() != LanguageCode.RU)
        {
            return count == 1 ? "one" : "other";
        }
        int mod10 = Math.Abs(count) % 10;
        int mod100 = Math.Abs(count) % 100;
        if (mod10 == 1 && mod100 != 11)
        {
            return "one";
        }
        return mod10 >= 2 && mod10 <= 4 && (mod100 < 12 || mod100 > 14) ? "few" : "many";
    }
}
