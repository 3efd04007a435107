/*
 * Base of a task on one asset bundle: loading it at start, reloading it, or unloading a location's
 * assets. Do starts the task; Do with a callback also reports the result, the task being done when it
 * completed by itself or its bundle is loaded (the loader answers at once), and runs DoPostAction
 * after a success. A task knows the location part and the location assets that use its bundle, if a
 * location is in the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class BaseBundleAssetTask
{
    protected readonly List<BaseLocationAsset> _locationAssets = new List<BaseLocationAsset>();
    protected LocationAssetsHolder.LocationPart _part;

    public string BundleName { get; private set; }

    public bool IsCompleted { get; protected set; }

    protected BaseBundleAssetTask(string bundleName)
    {
        BundleName = bundleName;
        if (LocationAssetsHolder.Instance != null)
        {
            _part = LocationAssetsHolder.Instance.GetPart(bundleName);
        }
        _locationAssets.AddRange(UnityEngine.Object.FindObjectsOfType<BaseLocationAsset>().Where(x => x.bundleName == bundleName));
    }

    public abstract void Do();

    public void Do(Action<BaseBundleAssetTask, bool> onComplete)
    {
        Do();
        bool result = IsCompleted || AssetBundlesLoader.Instance.IsAssetBundleLoaded(BundleName);
        if (result)
        {
            IsCompleted = true;
            DoPostAction();
        }
        if (onComplete != null)
        {
            onComplete(this, result);
        }
    }

    public virtual bool IsLoadingScreenRequeired()
    {
        return false;
    }

    public virtual void DoPostAction()
    {
    }
}
