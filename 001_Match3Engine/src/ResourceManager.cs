/*
 * Hands out the game's settings assets and resources. Each settings getter loads its asset once
 * through Resources.Load, at the path that GameConstants names (or the asset's own name), and keeps
 * it; an asset that does not ship answers null. GetResource loads a resource by path, or by folder
 * and name. GetDialogunAsset takes a dialogue prefab from the commonresources bundle, which holds the
 * DialoguePrefabs folder of Resources. The settings of the features (tournaments, social, roulette,
 * feedback, invite links) stand in ResourceManager.Features.cs.
 */
using UnityEngine;

public static partial class ResourceManager
{
    private static GeneralSettings _generalSettings;
    private static GameSettings _gameSettings;
    private static SceneSettings _sceneSettings;
    private static AnalyticsSettings _analyticsSettings;
    private static ProfileSettings _profileSettings;
    private static InitialBundlesTasksSettings _initialBundlesTasksSettings;
    private static BundlesLoadSettings _bundlesLoadSettings;
    private static AdsSettings _adsSettings;
    private static JournalSettings _journalSettings;

    public static GeneralSettings GetGeneralSettings()
    {
        return Get(ref _generalSettings, GameConstants.PATH_TO_GENERAL_SETTINGS);
    }

    public static GameSettings GetGameSettings()
    {
        return Get(ref _gameSettings, GameConstants.PATH_TO_GAME_SETTINGS);
    }

    public static JournalSettings GetJournalSettings()
    {
        return Get(ref _journalSettings, GameConstants.PATH_TO_JOURNAL_SETTINGS);
    }

    public static SceneSettings GetSceneSettings()
    {
        return Get(ref _sceneSettings, GameConstants.PATH_TO_SCENE_SETTINGS);
    }

    public static AnalyticsSettings GetAnalyticsSettings()
    {
        return Get(ref _analyticsSettings, GameConstants.PATH_TO_ANALYTICS_SETTINGS);
    }

    public static ProfileSettings GetProfileSettings()
    {
        return Get(ref _profileSettings, nameof(ProfileSettings));
    }

    public static InitialBundlesTasksSettings GetInitialBundlesTaskSettings()
    {
        return Get(ref _initialBundlesTasksSettings, GameConstants.PATH_TO_INITIAL_BUNDLES_TASKS_SETTINGS);
    }

    public static BundlesLoadSettings GetBundlesLoadSettings()
    {
        return Get(ref _bundlesLoadSettings, GameConstants.PATH_TO_BUNDLES_LOAD_SETTINGS);
    }

    public static AdsSettings GetAdsSettings()
    {
        return Get(ref _adsSettings, GameConstants.PATH_TO_ADS_SETTINGS);
    }

    public static T GetResource<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    /// <summary>
    /// An empty name loads the folder path itself.
    /// </summary>
    public static T GetResource<T>(string folder, string name) where T : Object
    {
        return Resources.Load<T>(string.IsNullOrEmpty(name) ? folder : folder + "/" + name);
    }

    public static T GetDialogunAsset<T>(string name) where T : Object
    {
        return MonoSingleton<AssetBundlesLoader>.Instance.GetResourceAsset<T>("commonresources", "DialoguePrefabs", name, "prefab");
    }

    private static T Get<T>(ref T cached, string path) where T : Object
    {
        if (cached == null)
        {
            cached = Resources.Load<T>(path);
        }
        return cached;
    }
}
