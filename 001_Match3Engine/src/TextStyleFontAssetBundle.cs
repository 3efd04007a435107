/*
 * Applies a font and material taken from asset-bundle references. The fallback pair is used while
 * the main font's bundle is not loaded.
 */
using TMPro;
using UnityEngine;

public class TextStyleFontAssetBundle : TextStyleBase
{
	public TmpFontAssetBundleObject fontAssetBundle;

	public AssetBundleMaterial materialBundle;

	public TmpFontAssetBundleObject fallbackFontAssetBundle;

	public AssetBundleMaterial fallbackMaterialBundle;

	public override void ApplyStyle(TMP_Text textElement)
	{
		if (!IsFontReady())
		{
			ApplyFont(textElement, fallbackFontAssetBundle.GetSource(), fallbackMaterialBundle.GetSource());
		}
		else
		{
			ApplyFont(textElement, fontAssetBundle.GetSource(), materialBundle.GetSource());
		}
	}

	[ContextMenu("Fix Material")]
	public void FixMaterial()
	{
		// Copies the main font's atlas into the main material's main texture.
		materialBundle.GetSource().mainTexture = fontAssetBundle.GetSource().atlas;
	}

	private void ApplyFont(TMP_Text textElement, TMP_FontAsset pFontAsset, Material pMat)
	{
		textElement.font = pFontAsset;
		// A null material keeps whatever material the element already uses.
		if (pMat != null)
		{
			textElement.fontMaterial = pMat;
		}
	}

	private bool IsFontReady()
	{
		// An empty bundle name counts as ready, so the main pair is used without asking the
		// loader.
		if (string.IsNullOrEmpty(fontAssetBundle.bundleName))
		{
			return true;
		}
		// The loader must exist and report the bundle as loaded; otherwise the fallback pair is
		// used.
		return MonoSingleton<AssetBundlesLoader>.HasInstance && MonoSingleton<AssetBundlesLoader>.Instance.IsAssetBundleLoaded(fontAssetBundle.bundleName);
	}
}
