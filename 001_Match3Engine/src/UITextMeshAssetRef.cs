/*
 * On load, applies every TextStyleComponent on the object. On clear, removes the TMP font and the
 * first style component's textStyle.
 */
using UnityEngine;
using TMPro;

public class UITextMeshAssetRef : BaseAssetReference
{
    public override AssetType GetAssetType()
    {
        return AssetType.TextMesh;
    }

    public override void LoadObject()
    {
        var styles = GetComponents<TextStyleComponent>();
        foreach (var style in styles)
        {
            style.ApplyStyle();
        }
    }

    public override void Clear()
    {
		var tmp = GetComponent<TMP_Text>();
		if (tmp) 
		{
			tmp.font = null;
		}

		// Only the first TextStyleComponent is cleared, while loading applies all of them.
		var style = GetComponent<TextStyleComponent>();
		if (style) 
		{
			style.textStyle = null;
		}
    }

    public override bool NeedLoad()
    {
        return true;
    }
}
