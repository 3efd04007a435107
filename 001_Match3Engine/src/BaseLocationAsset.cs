/*
 * Abstract base for a component whose asset is loaded by path from a bundle. Subclasses decide
 * whether loading is needed, and they store and clear the loaded object.
 */
using System.IO;
using UnityEngine;

public abstract class BaseLocationAsset : MonoBehaviour
{
    public string bundleName;

    public string GetAssetName()
    {
        // Derived from GetFullPath, so "dir/Foo.prefab" yields "Foo".
        return Path.GetFileNameWithoutExtension(GetFullPath());
    }

    public abstract bool NeedLoad();

    public abstract void PutObject(Object obj);

    public abstract string GetFullPath();

    public abstract LoadAssetType GetLoadAssetType();

    public abstract void ClearObject();

    public enum LoadAssetType
    {
        GameObject,
        Sprite
    }
}
