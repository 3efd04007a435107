/*
 * Provides a lazily created single instance that holds the active language's text table, filled
 * from an asset in Resources and loaded first with the "en" table.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BackOfficeSDK
{
    internal class LocalizationManager
    {
        private static LocalizationManager _instance;
        private const string FALLBACK_LANGUAGE = "en";

        private Dictionary<string, string> _textTable = new Dictionary<string, string>();


        public static LocalizationManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LocalizationManager();
                    _instance.UpdateLanguage(FALLBACK_LANGUAGE);
                }

                return _instance;
            }
        }


        public bool UpdateLanguage(string languageCode)
        {
            // Codes are lowercased, so "EN" and "en" both load
            // "Localization/localization_asset_en". When that asset is missing, the method returns
            // false and the current table stays.
            var localizationAsset = GetLocalizationAsset(languageCode.ToLowerInvariant());
            if (localizationAsset != null)
            {
                // ToDictionary throws on duplicate keys, so each entry key within an asset must be
                // unique.
                _textTable = localizationAsset.entries.ToDictionary(e => e.key, e => e.value);
                return true;
            }

            return false;
        }

        public bool HasKey(string key)
        {
            return _textTable.ContainsKey(key);
        }


        public string GetText(string key)
        {
            string result;
            // A missing key comes back wrapped in hashes, for example "title" gives "#title#",
            // which makes untranslated text visible on screen.
            return _textTable.TryGetValue(key, out result) ? result : string.Format("#{0}#", key);
        }

        private LocalizationAsset GetLocalizationAsset(string languageCode)
        {
            var path = string.Format("Localization/localization_asset_{0}", languageCode);
            return Resources.Load<LocalizationAsset>(path);
        }
    }
}
