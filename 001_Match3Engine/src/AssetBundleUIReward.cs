/*
 * A reward view prefab of an asset bundle, by bundle name and asset name.
 */
using System;

[Serializable]
public class AssetBundleUIReward : AssetBundleComponent<UiReward> { }
