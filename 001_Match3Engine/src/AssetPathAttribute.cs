/*
 * Property attribute that names sibling serialized properties for a path, a bundle name and an
 * asset name, with an optional asset Type and a fullPath flag. The two constructors differ only in
 * whether a Type is given.
 */
using UnityEngine;
using System;

public class AssetPathAttribute : PropertyAttribute
{
	public Type type;
	public string propertyPath;
	public string propertyBundleName;
	public string propertyAssetName;
	public bool fullPath;
	/// <summary>
	/// Neither constructor sets this or the three fields below, so they keep their default values.
	/// </summary>
	public string assetPath;
	public string assetBundleName;
	public string assetName;
	public UnityEngine.Object assetObject;

	const string STRING_EMPTY = "";

	/// <summary>
	/// Every string argument defaults to empty, and fullPath defaults to true.
	/// </summary>
	public AssetPathAttribute (Type type, string propertyPath = STRING_EMPTY, 
		string propertyBundleName = STRING_EMPTY, 
		string propertyAssetName = STRING_EMPTY, bool fullPath = true)
	{
		this.type = type;
		this.propertyPath = propertyPath;
		this.propertyBundleName = propertyBundleName;
		this.propertyAssetName = propertyAssetName;
		this.fullPath = fullPath;
	}

	/// <summary>
	/// Leaves type null and is otherwise the same as the constructor above.
	/// </summary>
	public AssetPathAttribute (string propertyPath = STRING_EMPTY, 
		string propertyBundleName = STRING_EMPTY, 
		string propertyAssetName = STRING_EMPTY, bool fullPath = true)
	{
		this.propertyPath = propertyPath;
		this.propertyBundleName = propertyBundleName;
		this.propertyAssetName = propertyAssetName;
		this.fullPath = fullPath;
	}
}
