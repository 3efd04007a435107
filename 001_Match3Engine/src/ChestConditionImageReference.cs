/*
 * Pairs a chest type with its bundle sprite in a serializable struct.
 */
using System;
using Core.Types.Meta;

[Serializable]
public struct ChestConditionImageReference
{
    public Assets.Scripts.Core.Types.ChestType ChestType;
    public AssetBundleSprite AssetBundleSprite;
}
