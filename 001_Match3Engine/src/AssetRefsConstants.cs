/*
 * Holds the name string used to look up asset references.
 */
using UnityEngine;

public static class AssetRefsConstants
{
    public const string ASSET_REFERENCES = "AssetReferences";
}
