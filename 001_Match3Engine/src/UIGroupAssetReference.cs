/*
 * Groups other asset references: loading or clearing this one passes the call to each listed
 * reference in list order. It always reports that it needs loading.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGroupAssetReference : BaseAssetReference {

	public List<BaseAssetReference> references= new List<BaseAssetReference>();

	public override void Clear ()
	{
		for (int i = 0; i < references.Count; ++i) {
			references[i].Clear();
		}
	}

	public override AssetType GetAssetType ()
	{
        return AssetType.Group;
	}

	public override void LoadObject ()
	{
		for (int i = 0; i < references.Count; ++i) {
			references[i].LoadObject();
		}
	}

	public override bool NeedLoad ()
	{
		return true;
	}
}
