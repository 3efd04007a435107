/*
 * A sound of an asset bundle, by bundle name and asset name, and the volume it plays at.
 */
using System;
using UnityEngine;

[Serializable]
public class AssetBundleAudioClip : AssetBundleObject<AudioClip>
{
	public float volumeScale = 1f;
}
