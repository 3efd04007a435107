/*
 * A sound of an asset bundle, by bundle name and asset name, the animator state that it plays in
 * (AudioGateController) and the volume it plays at.
 */
using System;
using UnityEngine;

[Serializable]
public class AssetBundleAudioClip : AssetBundleObject<AudioClip>
{
    public string animationName;
    public float volumeScale = 1f;
}
