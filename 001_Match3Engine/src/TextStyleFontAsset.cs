/*
 * Assigns a configured font asset to a TextMeshPro element, and also its font material when one is
 * set.
 */
using TMPro;
using UnityEngine;

public class TextStyleFontAsset : TextStyleBase
{
	public TMP_FontAsset fontAsset;

	public Material material;

	public override void ApplyStyle(TMP_Text textElement)
	{
		ApplyFont(textElement, fontAsset, material);
	}

	private void ApplyFont(TMP_Text textElement, TMP_FontAsset pFontAsset, Material pMat)
	{
		textElement.font = pFontAsset;
		if (pMat != null)
		{
			textElement.fontMaterial = pMat;
		}
	}
}
