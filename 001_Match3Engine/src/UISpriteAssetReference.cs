/*
 * Loads a bundle sprite onto the Image beside it, and clears it again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the required Image's sprite from its AssetBundleSprite on LoadObject and sets it to null on
/// Clear. It reports its asset type as Sprite, and NeedLoad returns true unconditionally.
/// </summary>
[RequireComponent(typeof(Image))]
public class UISpriteAssetReference : BaseAssetReference
{
    public AssetBundleSprite asset = new AssetBundleSprite();

    /// <summary>
    /// Looked up with GetComponent on each access rather than cached.
    /// </summary>
    public Image Image
    {
        get { return GetComponent<Image>(); }
    }

    public override void Clear()
    {
        Image component = Image;
        if (component != null)
        {
            component.sprite = null;
        }
    }

    public override AssetType GetAssetType()
    {
        return AssetType.Sprite;
    }

    public override void LoadObject()
    {
        Image component = Image;
        if (component == null)
        {
            Debug.LogError("image component is null");
            return;
        }
        // A null source logs an error with this object as context and leaves the Image's current
        // sprite in place.
        Sprite sp = asset.GetSource();
        if (sp == null)
        {
            Debug.LogError("sprite is null", gameObject);
            return;
        }
        component.sprite = sp;
    }

    public override bool NeedLoad()
    {
        return true;
    }
}
