/*
 * Sets the element's font, and then its material, from assets found by name in the "fonts" asset
 * bundle.
 */
using TMPro;
using UnityEngine;

public class TextStyleBundleFontAsset : TextStyleBase
{
	public string fontAssetName;

	public string materialName;

	public override void ApplyStyle(TMP_Text textElement)
	{
		if (MonoSingleton<AssetBundlesLoader>.Instance.IsAssetBundleLoaded("fonts"))
		{
			TMP_FontAsset bundleAssetByName = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<TMP_FontAsset>("fonts", fontAssetName, true);
			// If the bundle is not loaded or the font is missing, nothing changes. A missing
			// material keeps the current material.
			if (bundleAssetByName != null)
			{
				textElement.font = bundleAssetByName;
				Material bundleAssetByName2 = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Material>("fonts", materialName, true);
				if (bundleAssetByName2 != null)
				{
					textElement.material = bundleAssetByName2;
				}
			}
		}
	}
}
