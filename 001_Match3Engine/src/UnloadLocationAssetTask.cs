/// <summary>
/// Clears loaded content before unloading: each location asset clears its object, and every sprite
/// renderer in the part's sprite groups loses its sprite. Then the bundle is unloaded with false if
/// it is loaded, and the task completes.
/// </summary>
public class UnloadLocationAssetTask : BaseBundleAssetTask
{
	public UnloadLocationAssetTask(string bundleName)
		: base(bundleName)
	{
	}

	public override void Do()
	{
		foreach (BaseLocationAsset item in _locationAssets)
		{
			item.ClearObject();
		}
		if (_part.sprites != null)
		{
			for (int i = 0; i < _part.sprites.Count; i++)
			{
				for (int j = 0; j < _part.sprites[i].spriteRenderers.Count; j++)
				{
					LocationAssetsHolder.LocationSprites locationSprites = _part.sprites[i];
					locationSprites.spriteRenderers[j].sprite = null;
				}
			}
		}
		if (AssetBundlesLoader.Instance.IsAssetBundleLoaded(BundleName))
		{
			AssetBundlesLoader.Instance.UnloadAssetBundle(BundleName, false);
		}
		IsCompleted = true;
	}
}
