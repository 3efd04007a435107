/*
 * The build's general switches: the environment it runs against (development, stage or production)
 * with each environment's server addresses, the debug and cheat modes, development-only shortcuts
 * (skip the garden tutorial, force-finish daily challenges), whether asset bundles are used at all,
 * the bundle version and build number it reports, and the key chain entry it stores data under.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GeneralSettings : ScriptableObject
{
    public enum Environment
    {
        Development,
        Stage,
        Production
    }

    [Serializable]
    public class EnvironmentSettings
    {
        public Environment environment;
        public string baseUrl;
        public string webSocketUrl;
    }

    public Environment environment;
    public List<EnvironmentSettings> environments = new List<EnvironmentSettings>();

    public bool DebugMode;
    public bool CheatMode;
    public bool QACheatMode;
    public bool DisableGardenSceneFUE;
    public bool M3ForceFinishDC;

    /// <summary>
    /// With bundles disabled the asset bundle loader reads every bundle's assets from the project.
    /// </summary>
    public bool DisableBundles;

    public int MajorBundleVersionInt;
    public string keyChainKey;

    [SerializeField]
    private int _buildNumber;

    public int GetBuildNumber()
    {
        return _buildNumber;
    }

    /// <summary>
    /// The entry of the current environment, or null when the asset lists none for it; its webSocketUrl
    /// is BATTLE_SERVER_URL's when that is set.
    /// </summary>
    public EnvironmentSettings GetCurrentEnvironmentSettings()
    {
        EnvironmentSettings settings = environments.Find(x => x.environment == environment);
        // BATTLE_SERVER_URL, when set, names the battle server in place of the settings' address.
        string battleServer = System.Environment.GetEnvironmentVariable("BATTLE_SERVER_URL");
        if (settings != null && !string.IsNullOrEmpty(battleServer))
        {
            settings.webSocketUrl = battleServer;
        }
        return settings;
    }

    public string GetBaseURL()
    {
        return GetCurrentEnvironmentSettings().baseUrl;
    }
}
