/*
 * A material of an asset bundle, by bundle name and asset name.
 */
using System;
using UnityEngine;

[Serializable]
public class AssetBundleMaterial : AssetBundleObject<Material> { }
