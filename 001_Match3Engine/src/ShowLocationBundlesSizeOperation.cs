/*
 * A load step that, when asked to, estimates how much lazily loaded location content for the
 * current location and scene is still missing from the cache, and asks the player to confirm the
 * download. It runs as a coroutine on the AssetBundlesLoader singleton. It waits for Unity's
 * cache, gathers bundle names with their server parameters into _params, and sums the sizes of
 * bundles not yet cached. It then either resolves at once or shows a dialog, and stays alive while
 * CurState is Processing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Quests;
using MainNative;

public class ShowLocationBundlesSizeOperation : GameLoadOperation
{
    private bool isPopupRequired = false;
    private Dictionary<string, BundleParams> _params = new Dictionary<string, BundleParams>();
    
    public ShowLocationBundlesSizeOperation(bool isContentSizePopupRequired)
    {
        isPopupRequired = isContentSizePopupRequired;
    }
    
    public override void Do()
    {
        MonoSingleton<AssetBundlesLoader>.Instance.StartCoroutine(TryShowPopup());
    }

    private IEnumerator TryShowPopup()
    {
        if (!isPopupRequired)
        {
            Resolve();
            yield break;
        }
        while (!UnityEngine.Caching.ready)
            yield return null;
        int currentLocationIndex = MonoSingleton<QuestSystem>.Instance.GetCurrentChapter().LocationIndex;
        BundlesLoadSettings loadSettings = ResourceManager.GetBundlesLoadSettings();
        var loadContidions = new BundleLoadInfo.LoadConditions()
        {
            locationIndex = currentLocationIndex,
            SceneName = GameManager.SceneModule.CurrentScene
        };
        string bundles_prefix = GameManager.SceneModule.GetCurrentSceneBundlePrefix();
        List<string> loadingList = new List<string>();
        foreach (BundleLoadInfo bundleLoadInfo in loadSettings.GetAll())
        {
            // Only location bundles whose load type for the current location and scene is Lazy
            // count, and cross-scene ones skip the scene prefix filter below.
            if(!bundleLoadInfo.IsLocationBundle()|| bundleLoadInfo.GetLoadType(loadContidions) != BundlesLoadSettings.LoadType.Lazy)
                continue;
            if (bundleLoadInfo.IsCrossSceneBundle)
            {
                AddBundleToList(bundleLoadInfo.BundleName);
            }
            else
            {
                loadingList.Add(bundleLoadInfo.BundleName);
            }
        }
        // Server names are stripped of their variant and deduplicated, so a bundle with several
        // variants is considered once.
        IEnumerable<string> bundlesNames = MonoSingleton<AssetBundlesLoader>.Instance.GetServerBundlesNames().Select(BundlesUtils.RemoveBundleVariant).Distinct().Where(x=>loadSettings.IsGeneralLocationBundle(x));
        foreach (var bundlesName in bundlesNames)
        {
            var loadType = loadSettings.GetLoadType(bundlesName, loadContidions);
            if(loadType != BundlesLoadSettings.LoadType.Lazy)
                continue;
            // A bundle is kept only if the server also has it under the variant name that the
            // settings append.
            string variantName = loadSettings.AppendVariantName(bundlesName);
            if(!MonoSingleton<AssetBundlesLoader>.Instance.GetServerBundlesNames().Contains(variantName))
                continue;
            loadingList.Add(bundlesName);
        }

        foreach (string locationBundle in loadingList)
        {
            // With no scene prefix, names containing "island_" are dropped; with a prefix, only
            // names containing it are kept.
            if (string.IsNullOrEmpty(bundles_prefix) && locationBundle.Contains("island_"))
                continue;
            if (!string.IsNullOrEmpty(bundles_prefix) && !locationBundle.Contains(bundles_prefix))
                continue;
            AddBundleToList(locationBundle);
        }
        int size = 0;
        foreach (var keyValuePair in _params)
        {
            if(!MonoSingleton<AssetBundlesLoader>.Instance.IsBundleCached(keyValuePair.Key))
                size = size + keyValuePair.Value.filesize;
        }

        UnityEngine.Debug.LogFormat("Content to downlad: {0}", size);
        if (size > 0)
        {
            string showSize;
            // For display the total is divided by 1048576. Below 10 * 1024 it shows 0.01, and
            // below 1024 * 1024 it shows two decimals, so 500000 becomes 0.48. Otherwise it shows
            // one decimal, so 5000000 becomes 4.8.
            if (size < 10 * 1024)
                showSize = 0.01f.ToString();
            else if (size < 1024 * 1024)
            {
                double value = System.Math.Round(size / 1048576f, 2);
                showSize = value.ToString();
            }
            else
                showSize = System.Math.Round(size / 1048576f, 1).ToString();

            ShowPopup(showSize);
        }
        else
            Resolve();

        while (CurState == State.Processing)
            yield return null;
    }

    private void AddBundleToList(string bundleName)
    {
        // Keyed by name, so a bundle reached through both paths is counted once.
        if (!_params.ContainsKey(bundleName))
            _params.Add(bundleName, MonoSingleton<AssetBundlesLoader>.Instance.GetServerBundleParams(bundleName));
    }

    private void ShowPopup(string size)
    {
        string title = Language.Get("DownloadableContentInfo.Title", "Predefined");
        string message = string.Format(Language.Get("DownloadableContentInfo.BodyLocations", "Predefined"), size);
        string okButton = Language.Get("DownloadableContentInfo.ButtonYes", "Predefined");
        MainNativeController.ShowDialog(title, message, okButton, null, (int x) =>
        {
            switch (x)
            {
                case 0:
                    // коллбек при нажатии ок
                    Resolve();
                    break;
                // Other dialog results do not call Resolve.
                case 1:
                    break;
            }
        });
    }
}
