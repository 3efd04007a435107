/*
 * A sound of an asset bundle, by bundle name and asset name.
 */
using System;
using UnityEngine;

[Serializable]
public class AssetBundleAudioClip : AssetBundleObject<AudioClip> { }
