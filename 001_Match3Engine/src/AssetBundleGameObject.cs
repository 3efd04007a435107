/*
 * A prefab of an asset bundle, by bundle name and asset name.
 */
using System;
using UnityEngine;

[Serializable]
public class AssetBundleGameObject : AssetBundleObject<GameObject> { }
