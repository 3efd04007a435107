/*
 * Gives the UIPrimitiveBase on the same object a sprite from an asset-bundle slot, and sets that
 * sprite to null on Clear.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

/// <summary>
/// The editor adds a UIPrimitiveBase along with this component, but LoadObject still checks that
/// one is present.
/// </summary>
[RequireComponent(typeof(UIPrimitiveBase))]
public class UIPrimitiveAssetReference : BaseAssetReference
{
    public AssetBundleSprite asset = new AssetBundleSprite();

	public override void Clear ()
	{
		UIPrimitiveBase component = this.GetComponent<UIPrimitiveBase> ();
		if (component != null) {
			component.sprite = null;
		}
	}

    public override AssetType GetAssetType()
    {
        return AssetType.Primitive;
    }

	public override void LoadObject ()
	{
		UIPrimitiveBase component = this.GetComponent<UIPrimitiveBase>();
		if (component == null) {
			Debug.LogError("image component is null");
			return;
		}
        Sprite sp = asset.GetSource();
        // A missing sprite logs an error against this GameObject and leaves the current sprite in
        // place.
        if (sp == null)
        {
            Debug.LogError("sprite is null", this.gameObject);
            return;
        }
        component.sprite = sp;
	}

	public override bool NeedLoad ()
	{
		return true;
	}
}
