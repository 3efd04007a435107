/*
 * How one bundle loads: its scene (empty for a bundle of every scene), its location (-1 when it
 * belongs to none) and its load type. It loads as its type says in its own scene, once the player
 * has reached its location; elsewhere it does not load.
 */
using System;
using UnityEngine;

[Serializable]
public class BundleLoadInfo
{
    public struct LoadConditions
    {
        public int locationIndex;
        public string SceneName;
    }

    [SerializeField]
    private string _bundleName;

    [SerializeField]
    private string _sceneName;

    [SerializeField]
    private int _locationIndex = -1;

    [SerializeField]
    private BundlesLoadSettings.LoadType _loadType;

    public string BundleName
    {
        get { return _bundleName; }
    }

    public bool IsCrossSceneBundle
    {
        get { return string.IsNullOrEmpty(_sceneName); }
    }

    public bool IsLocationBundle()
    {
        return _locationIndex >= 0;
    }

    public BundlesLoadSettings.LoadType GetLoadType(LoadConditions conditions)
    {
        if (!IsCrossSceneBundle && _sceneName != conditions.SceneName)
        {
            return BundlesLoadSettings.LoadType.None;
        }
        if (IsLocationBundle() && _locationIndex > conditions.locationIndex)
        {
            return BundlesLoadSettings.LoadType.None;
        }
        return _loadType;
    }
}
