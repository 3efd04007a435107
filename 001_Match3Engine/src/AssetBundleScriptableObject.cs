/*
 * A settings asset of an asset bundle, by bundle name and asset name; callers cast it to its type.
 */
using System;
using UnityEngine;

[Serializable]
public class AssetBundleScriptableObject : AssetBundleObject<ScriptableObject> { }
