/*
 * A serialized reference to an asset of an asset bundle, by bundle name and asset name. GetSource
 * asks the bundle loader for the asset and keeps it once found; an empty reference gives null.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class AssetBundleObject<T> where T : Object
{
    public string bundleName;
    public string name;

    [NonSerialized]
    private T _source;

    public T GetSource()
    {
        if (_source == null && !string.IsNullOrEmpty(name))
        {
            _source = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<T>(bundleName, name, true);
        }
        return _source;
    }
}
