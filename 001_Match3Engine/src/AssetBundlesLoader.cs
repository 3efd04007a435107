/*
 * Loads the game's asset bundles and hands out their assets. No bundle server is reached: the
 * bundles the game knows are those of the list that ships with it (StreamingAssetsBundleList), and
 * a bundle's assets are the project's data under Resources/<bundle name>/, found by asset name (an
 * asset path counts by its file name). Loading a bundle that is not listed fails, and the callback
 * says so. With bundles disabled in the general settings nothing needs loading: a listed bundle
 * counts as loaded, and assets are read from the project straight away (missing art is a blank
 * placeholder); otherwise a bundle's assets are there once it is loaded. A settings or resources
 * asset comes from its bundle when that is loaded, else from Resources at its own path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

public class AssetBundlesLoader : MonoSingleton<AssetBundlesLoader>
{
    private Dictionary<string, BundleParams> _bundles;
    private readonly Dictionary<string, int> _loadedBundles = new Dictionary<string, int>();

    protected override void Init()
    {
        DontDestroyOnLoad(gameObject);
    }

    public bool IsBundlesDisabled()
    {
        return ResourceManager.GetGeneralSettings().DisableBundles;
    }

    /// <summary>
    /// The project's data is at hand, so a load ends at once and calls back before returning.
    /// </summary>
    public void LoadAssetBundle(string bundleName, bool isAsync, Action<string, bool> onLoaded, BundleLoadType loadType)
    {
        bool result = GetBundles().ContainsKey(bundleName);
        if (result && !_loadedBundles.ContainsKey(bundleName))
        {
            _loadedBundles.Add(bundleName, GetBundleFullVersion(bundleName));
        }
        if (!result)
        {
            Debug.LogWarning("AssetBundlesLoader: no bundle " + bundleName);
        }
        if (onLoaded != null)
        {
            onLoaded(bundleName, result);
        }
    }

    public void UnloadAssetBundle(string bundleName, bool unloadAllLoadedObjects)
    {
        _loadedBundles.Remove(bundleName);
    }

    public bool IsAssetBundleLoaded(string bundleName)
    {
        int version;
        return IsAssetBundleLoaded(bundleName, out version);
    }

    public bool IsAssetBundleLoaded(string bundleName, out int version)
    {
        if (_loadedBundles.TryGetValue(bundleName, out version))
        {
            return true;
        }
        bool listed = IsBundlesDisabled() && GetBundles().ContainsKey(bundleName);
        version = listed ? GetBundleFullVersion(bundleName) : 0;
        return listed;
    }

    /// <summary>
    /// A bundle that ships with the game needs no download, nor does any with bundles disabled.
    /// </summary>
    public bool IsBundleCached(string bundleName)
    {
        return IsBundlesDisabled() || GetBundles().ContainsKey(bundleName);
    }

    public int GetBundleFullVersion(string bundleName)
    {
        return GetServerBundleParams(bundleName).fullVersion;
    }

    /// <summary>
    /// With bundles disabled there is nothing to load, so the progress is full.
    /// </summary>
    public float GeBundleLoadingProgress(string bundleName)
    {
        return IsBundlesDisabled() || IsAssetBundleLoaded(bundleName) ? 1f : 0f;
    }

    /// <summary>
    /// A scene of a bundle loads by its name.
    /// </summary>
    public string GetSceneBundlePath(string bundleName, string sceneName)
    {
        return sceneName;
    }

    public List<string> GetServerBundlesNames()
    {
        return new List<string>(GetBundles().Keys);
    }

    /// <summary>
    /// A bundle that is not listed gives params with only its name.
    /// </summary>
    public BundleParams GetServerBundleParams(string bundleName)
    {
        BundleParams bundleParams;
        return GetBundles().TryGetValue(bundleName, out bundleParams) ? bundleParams : new BundleParams { name = bundleName };
    }

    /// <summary>
    /// Resources keeps what it loaded, so every asset is cached whatever useCache says.
    /// </summary>
    public T GetBundleAssetByName<T>(string assetBundle, string asset, bool useCache = false) where T : Object
    {
        if (string.IsNullOrEmpty(asset) || !IsBundlesDisabled() && !IsAssetBundleLoaded(assetBundle))
        {
            return null;
        }
        return Resources.Load<T>(assetBundle + "/" + asset);
    }

    public T GetBundleAsset<T>(string bundleName, string assetPath, bool useCache = false) where T : Object
    {
        return GetBundleAssetByName<T>(bundleName, Path.GetFileNameWithoutExtension(assetPath), useCache);
    }

    public T GetSettingsAsset<T>(string bundleName, string path, string assetName, string extension) where T : Object
    {
        T asset = null;
        if (IsAssetBundleLoaded(bundleName))
        {
            asset = GetBundleAsset<T>(bundleName, string.Format("Assets/Resources/{0}/{1}.{2}", path, assetName, extension), true);
        }
        return asset != null ? asset : Resources.Load<T>(path + "/" + assetName);
    }

    public T GetResourceAsset<T>(string bundleName, string path, string assetName, string extension = "png") where T : Object
    {
        return GetSettingsAsset<T>(bundleName, path, assetName, extension);
    }

    private Dictionary<string, BundleParams> GetBundles()
    {
        if (_bundles == null)
        {
            _bundles = new Dictionary<string, BundleParams>();
            var list = Resources.Load<StreamingAssetsBundlesVersions>(Path.GetFileNameWithoutExtension(GameConstants.PATH_TO_STREAMING_ASSETS_LIST));
            if (list != null && list.versions != null)
            {
                foreach (BundleVersion bundle in list.versions)
                {
                    _bundles[bundle.name] = new BundleParams
                    {
                        name = bundle.name,
                        fileName = bundle.name,
                        version = bundle.version,
                        fullVersion = bundle.version,
                        isExist = true,
                        isStreamingAssets = true
                    };
                }
            }
        }
        return _bundles;
    }
}
