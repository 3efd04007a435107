/*
 * Pairs a chest type with its bundle sprite in a serializable struct.
 */
using System;

[Serializable]
public struct ChestConditionImageReference
{
    public Assets.Scripts.Core.Types.ChestType ChestType;
    public AssetBundleSprite AssetBundleSprite;
}
