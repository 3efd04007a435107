/*
 * Inspector attribute of a bundle name field: names the field that holds the asset of that bundle,
 * so the inspector can fill the bundle name from the asset.
 */
using UnityEngine;

public class AssetBundleAttribute : PropertyAttribute
{
	public string propertyAssetName;

	public AssetBundleAttribute(string propertyAssetName)
	{
		this.propertyAssetName = propertyAssetName;
	}
}
