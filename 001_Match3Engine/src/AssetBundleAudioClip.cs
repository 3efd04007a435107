/*
 * A sound of an asset bundle, by bundle name and asset name, and the animator state that it plays
 * in (AudioGateController).
 */
using System;
using UnityEngine;

[Serializable]
public class AssetBundleAudioClip : AssetBundleObject<AudioClip>
{
    public string animationName;
}
