/*
 * A TextMeshPro font of an asset bundle, by bundle name and asset name.
 */
using System;
using TMPro;

[Serializable]
public class TmpFontAssetBundleObject : AssetBundleObject<TMP_FontAsset> { }
