/*
 * Texts by key: a key's text is Language.Get of the entry's localization key in its sheet; a key with
 * no entry gives null.
 */
using System;
using Assets.Scripts.Core;
using UnityEngine;

[CreateAssetMenu(menuName = "Localization/LocalizationGetter")]
public class LocalizationGetter : ScriptableObject
{
    [Serializable]
    public class Entry
    {
        public string key;
        public string localizationKey;
    }

    [SerializeField] private Entry[] _keys = new Entry[0];
    [SerializeField] private string _sheetTitle = "Events";

    public string GetText(string key)
    {
        var entry = Array.Find(_keys, x => x.key == key);
        return entry == null ? null : Language.Get(entry.localizationKey, _sheetTitle);
    }
}
