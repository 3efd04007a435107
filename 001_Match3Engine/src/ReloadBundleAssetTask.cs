	/// <summary>
	/// Forces a fresh load: the constructor unloads the bundle if it is loaded, and Do then
	/// completes at once when the bundle is loaded again or otherwise starts loading it from
	/// resources.
	/// </summary>
	public class ReloadBundleAssetTask : BaseBundleAssetTask
	{
		public ReloadBundleAssetTask(string bundleName) : base(bundleName)
		{
			if (AssetBundlesLoader.Instance.IsAssetBundleLoaded(bundleName))
			{
				AssetBundlesLoader.Instance.UnloadAssetBundle(bundleName, true);
			}
		}

		public override void Do()
		{
			if (AssetBundlesLoader.Instance.IsAssetBundleLoaded(BundleName))
			{
				IsCompleted = true;
				return;
			}
			AssetBundlesLoader.Instance.LoadAssetBundle(BundleName, true, null, BundleLoadType.Resources);
		}
	}
