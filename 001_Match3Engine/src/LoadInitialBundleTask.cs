/*
 * Loads one asset bundle by name from resources. It skips the load when bundles are disabled or
 * when the loaded copy's version equals the expected full version, and unloads a loaded copy with
 * another version first. A loading screen is requested only when the bundle is not cached.
 */
using UnityEngine;

	public class LoadInitialBundleTask : BaseBundleAssetTask
	{
		public LoadInitialBundleTask(string bundleName) : base(bundleName)
		{
		}

		public override bool IsLoadingScreenRequeired()
		{
			return !AssetBundlesLoader.Instance.IsBundleCached(BundleName);
		}

		public override void Do()
		{
			if (AssetBundlesLoader.Instance.IsBundlesDisabled())
			{
				IsCompleted = true;
				return;
			}


			int loadedVersion;
			if (AssetBundlesLoader.Instance.IsAssetBundleLoaded(BundleName, out loadedVersion))
			{
				var bundleFullVersion = AssetBundlesLoader.Instance.GetBundleFullVersion(BundleName);

				if (ResourceManager.GetGeneralSettings().DebugMode)
					Debug.LogWarning("Compare bundle versions " + BundleName + " " + bundleFullVersion + " " + loadedVersion);

				// On a version match the task completes at once; on the load path this method
				// leaves IsCompleted unset.
				if (bundleFullVersion == loadedVersion)
				{
					IsCompleted = true;
					return;
				}


				AssetBundlesLoader.Instance.UnloadAssetBundle(BundleName, true);
			}

			AssetBundlesLoader.Instance.LoadAssetBundle(BundleName, true, null, BundleLoadType.Resources);
		}
	}
