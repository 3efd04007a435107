/*
 * Serializable asset reference by bundle name and asset name.
 */
using UnityEngine;

[System.Serializable]
public struct RefInfo
{
    public string bundleName;
    [AssetReference]
    public string assetName;
}
