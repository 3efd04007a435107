/*
 * Analytics settings: the prefix put before an AB-test group name, the AB analytics server address,
 * the Adjust event settings, and the back-office type id of each match-3 mode. A mode's entry may be
 * narrowed to one match-3 key; an entry with an empty key serves every key of its mode.
 */
using System;
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;

public class AnalyticsSettings : ScriptableObject
{
    [Serializable]
    public class Match3TypeId
    {
        public Match3Type type;
        public string key;
        public int typeId;
    }

    [SerializeField]
    private string _abTestingPrefix;

    [SerializeField]
    private string _abAnalyticsURL;

    [SerializeField]
    private AdjustAnalyticsSettings _adjustSettings;

    [SerializeField]
    private List<Match3TypeId> _match3TypeIds = new List<Match3TypeId>();

    public string GetABTestingPrefix()
    {
        return _abTestingPrefix;
    }

    public string GetABAnalyticsURL()
    {
        return _abAnalyticsURL;
    }

    public AdjustAnalyticsSettings GetAdjustSettings()
    {
        return _adjustSettings;
    }

    /// <summary>
    /// An entry for the exact key wins over one for the whole mode.
    /// </summary>
    public bool TryGetTypeId(Match3Type type, string key, out int typeId)
    {
        Match3TypeId entry = _match3TypeIds.Find(x => x.type == type && x.key == key)
                             ?? _match3TypeIds.Find(x => x.type == type && string.IsNullOrEmpty(x.key));
        typeId = entry == null ? 0 : entry.typeId;
        return entry != null;
    }
}
