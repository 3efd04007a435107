/*
 * Assigns the player to an A/B test group and returns level variants from that group's settings
 * asset. Initialize runs its checks once per instance. It keeps the saved group only if the
 * group's asset exists in the "match3_levels" bundle and the server list, when present, still
 * names it. Otherwise it picks a random server group that has an asset and saves that choice.
 * GetABLevelData initializes on demand, asks the group's ABSettings for a variant, and writes the
 * chosen level and variant back to the saves.
 */
using System.Linq;
using UnityEngine;

public class ABController
{
    private string _currentGroup;
    private string[] _serverGroups;

    public bool Initialized { get; private set; }
    /// <summary>
    /// Read on every access from the storage singleton, so level, variant and group writes below go
    /// straight into the persisted save data.
    /// </summary>
    private ABSavesData ABSavesData => MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.SavesData.ABT;

    public void Initialize()
    {
        if (Initialized)
            return;

        _currentGroup = ABSavesData.GroupName;
        _serverGroups = GameServer.Instance.GetCurrentABGroups();

        // A null or empty saved group also lands here, because IsAssetExists rejects it.
        if (!IsAssetExists(_currentGroup))
        {
            _currentGroup = SelectNewGroup();
            ABSavesData.SetNewGroup(_currentGroup);
            OnInititialized();
            return;
        }
        
        // When the server returns no list (null), the saved group is kept as long as its asset
        // exists.
        if (_serverGroups != null && !_serverGroups.Contains(_currentGroup))
        {
            _currentGroup = SelectNewGroup();
            ABSavesData.SetNewGroup(_currentGroup);
            OnInititialized();
            return;
        }
        
        OnInititialized();
    }

    public ABLevelData GetABLevelData(int levelId)
    {
        Initialize();

        var asset = GetABSettings();

        if (asset != null)
        {
            // Passing 0 makes ABSettings pick a random variant. Example: the saves hold Level 7
            // and Variant 2. Requesting level 7 passes 2 and reuses that variant. Requesting level
            // 8 passes 0 and draws a fresh one.
            var levelAsset = asset.GetLevelAsset(levelId, levelId != ABSavesData.Level ? 0 : ABSavesData.Variant);

            if (levelAsset != null)
            {
                ABSavesData.Level = levelId;
                ABSavesData.Variant = levelAsset.variant;

                return new ABLevelData(_currentGroup,  levelAsset, asset.GetTestingId());
            }
        }

        return null;
    }

    private void OnInititialized()
    {
        Initialized = true;
    }

    private string SelectNewGroup()
    {
        // Returns null when the server list is null or empty, or when no listed group has an
        // asset. Initialized is still set, so GetABSettings and GetABLevelData then return null.
        if (_serverGroups != null && _serverGroups.Length > 0)
        {
            var availableGroups = _serverGroups.Where(x => IsAssetExists(x)).ToArray();

            if (availableGroups.Count() > 0)
                return availableGroups[Random.Range(0, availableGroups.Count())];
        }

        return null;
    }

    private bool IsAssetExists(string groupName)
    {
        if (string.IsNullOrEmpty(groupName))
            return false;

        return MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<ABSettings>("match3_levels", groupName, true) != null;
    }

    private ABSettings GetABSettings()
    {
        if (string.IsNullOrEmpty(_currentGroup))
            return null;

        return MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<ABSettings>("match3_levels", _currentGroup, true);
    }
}
