/*
 * Bundle name and sprite path, paired with the renderer that displays the sprite.
 */
using UnityEngine;

public struct LocationSpriteAssetData
{
    public string bundleName;
    public string spritePath;

    public SpriteRenderer spriteRenderer;
}
