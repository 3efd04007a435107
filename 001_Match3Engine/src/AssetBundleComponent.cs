/*
 * A serialized reference to a prefab of an asset bundle, by bundle name and asset name, that gives
 * the prefab's component of type T. An empty reference, or a prefab that is not there, gives null.
 */
using System;
using UnityEngine;

[Serializable]
public class AssetBundleComponent<T> where T : Component
{
    public string bundleName;
    public string name;

    [NonSerialized]
    private T _source;

    public T GetSource()
    {
        if (_source == null && !string.IsNullOrEmpty(name))
        {
            GameObject prefab = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<GameObject>(bundleName, name, true);
            _source = prefab == null ? null : prefab.GetComponent<T>();
        }
        return _source;
    }
}
