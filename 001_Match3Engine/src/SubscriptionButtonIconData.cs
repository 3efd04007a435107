/*
 * Serializable pair of active and inactive sprites stored under a key.
 */
using System;
using UnityEngine;

[Serializable]
public class SubscriptionButtonIconData
{
    public string key;
    public AssetBundleSprite activeSprite;
    public AssetBundleSprite inactiveSprite;
}
