/*
 * When the location bundles load: at start, lazily while the player plays, or not at all. The
 * listed bundles each say their scene, location and load type; the general location bundles are
 * those that the server lists in graphics variants, named here without the variant.
 */
using System.Collections.Generic;
using UnityEngine;

public class BundlesLoadSettings : ScriptableObject
{
    public enum LoadType
    {
        None,
        Initial,
        Lazy
    }

    [SerializeField]
    private List<BundleLoadInfo> _bundles = new List<BundleLoadInfo>();

    [SerializeField]
    private List<BundleLoadInfo> _generalLocationBundles = new List<BundleLoadInfo>();

    public IEnumerable<BundleLoadInfo> GetAll()
    {
        return _bundles;
    }

    public bool IsGeneralLocationBundle(string bundleName)
    {
        return _generalLocationBundles.Exists(x => x.BundleName == bundleName);
    }

    public LoadType GetLoadType(string bundleName, BundleLoadInfo.LoadConditions conditions)
    {
        BundleLoadInfo info = _generalLocationBundles.Find(x => x.BundleName == bundleName) ?? _bundles.Find(x => x.BundleName == bundleName);
        return info == null ? LoadType.None : info.GetLoadType(conditions);
    }

    /// <summary>
    /// The name that the server gives the bundle in the device's graphics variant.
    /// </summary>
    public string AppendVariantName(string bundleName)
    {
        GameSettings gameSettings = ResourceManager.GetGameSettings();
        return bundleName + (AppUtils.GetAssetBundleVariant() == AssetBundlesVariant.GraphicsSD ? gameSettings.BundlesPostfixSD : gameSettings.BundlesPostfixHD);
    }
}
