/*
 * The game's texts by key and sheet, in the current language. A language's texts ship under
 * Resources/Languages/<code>/, one JSON object of key/text pairs per sheet (Common, Predefined, ...).
 * The current language is the player's choice, kept in PlayerPrefs, else the device's language, else
 * English, among the languages whose texts ship (languageFilter lists their codes). A key that the
 * sheet lacks answers the key itself; a key asked without a sheet is looked up in every sheet. A
 * switch to a language whose texts ship loads them, keeps the choice and raises OnSuccessSwitch.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public static class Language
{
    private const string PREFS_KEY = "Language";
    private const string TEXTS_PATH = "Languages/";

    private static readonly Dictionary<SystemLanguage, LanguageCode> _systemLanguages = new Dictionary<SystemLanguage, LanguageCode>
    {
        { SystemLanguage.English, LanguageCode.EN },
        { SystemLanguage.Russian, LanguageCode.RU },
        { SystemLanguage.German, LanguageCode.DE },
        { SystemLanguage.French, LanguageCode.FR },
        { SystemLanguage.Spanish, LanguageCode.ES },
        { SystemLanguage.Italian, LanguageCode.IT },
        { SystemLanguage.Portuguese, LanguageCode.PT },
        { SystemLanguage.Dutch, LanguageCode.NL },
        { SystemLanguage.Polish, LanguageCode.PL },
        { SystemLanguage.Turkish, LanguageCode.TR },
        { SystemLanguage.Arabic, LanguageCode.AR },
        { SystemLanguage.Japanese, LanguageCode.JA },
        { SystemLanguage.Korean, LanguageCode.KO },
        { SystemLanguage.Chinese, LanguageCode.ZH },
        { SystemLanguage.ChineseSimplified, LanguageCode.ZH },
        { SystemLanguage.ChineseTraditional, LanguageCode.ZH }
    };

    private static LanguageCode _currentLanguage;
    private static Dictionary<string, Dictionary<string, string>> _sheets;
    private static List<string> _languageFilter;

    public static event Action OnSuccessSwitch;

    public static List<string> languageFilter
    {
        get
        {
            if (_languageFilter == null)
            {
                _languageFilter = new List<string>();
                foreach (LanguageCode code in Enum.GetValues(typeof(LanguageCode)))
                {
                    if (LoadTexts(code) != null)
                    {
                        _languageFilter.Add(code.ToString());
                    }
                }
            }
            return _languageFilter;
        }
    }

    public static LanguageCode CurrentLanguage()
    {
        EnsureLoaded();
        return _currentLanguage;
    }

    public static bool SwitchLanguage(LanguageCode code)
    {
        var sheets = LoadTexts(code);
        if (sheets == null)
        {
            return false;
        }
        _sheets = sheets;
        _currentLanguage = code;
        PlayerPrefs.SetString(PREFS_KEY, code.ToString());
        PlayerPrefs.Save();
        if (OnSuccessSwitch != null)
        {
            OnSuccessSwitch();
        }
        return true;
    }

    public static string Get(string key)
    {
        EnsureLoaded();
        string text;
        foreach (var sheet in _sheets.Values)
        {
            if (key != null && sheet.TryGetValue(key, out text))
            {
                return text;
            }
        }
        return key;
    }

    public static string Get(string key, string sheetTitle)
    {
        string text;
        return TryGet(key, sheetTitle, out text) ? text : key;
    }

    public static bool Has(string key, string sheetTitle)
    {
        string text;
        return TryGet(key, sheetTitle, out text);
    }

    private static bool TryGet(string key, string sheetTitle, out string text)
    {
        EnsureLoaded();
        Dictionary<string, string> sheet;
        text = null;
        return key != null && sheetTitle != null && _sheets.TryGetValue(sheetTitle, out sheet) && sheet.TryGetValue(key, out text);
    }

    private static void EnsureLoaded()
    {
        if (_sheets != null)
        {
            return;
        }
        LanguageCode code;
        if (!Enum.TryParse(PlayerPrefs.GetString(PREFS_KEY, string.Empty), out code) && !_systemLanguages.TryGetValue(Application.systemLanguage, out code))
        {
            code = LanguageCode.EN;
        }
        _sheets = LoadTexts(code);
        if (_sheets == null)
        {
            code = LanguageCode.EN;
            _sheets = LoadTexts(code) ?? new Dictionary<string, Dictionary<string, string>>();
        }
        _currentLanguage = code;
    }

    /// <summary>
    /// The sheets of a language by title, or null when its texts do not ship.
    /// </summary>
    private static Dictionary<string, Dictionary<string, string>> LoadTexts(LanguageCode code)
    {
        TextAsset[] assets = Resources.LoadAll<TextAsset>(TEXTS_PATH + code);
        if (assets.Length == 0)
        {
            return null;
        }
        var sheets = new Dictionary<string, Dictionary<string, string>>();
        foreach (TextAsset asset in assets)
        {
            sheets[asset.name] = JsonConvert.DeserializeObject<Dictionary<string, string>>(asset.text);
        }
        return sheets;
    }
}
