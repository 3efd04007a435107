/*
 * Static registry for loading UI. A type maps to a bundle and an asset path, and its prefab is
 * loaded from the asset bundle and instantiated. Dialogs requested by id go through a container
 * asset that is stored statically. RegisterFromResDialogs must run before RegisterBundleDialogs or
 * any id lookup, because both use the container it stores. All state is static and shared by every
 * caller.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Dialog.ReferenceSO;
/// <summary>
/// Register fills only resourcePath and bundleName, and those are the fields GetInstance reads.
/// </summary>
public struct PathForBundleLoad
{
    private string bASE_UI;
    private string nameDialog;
    public PathForBundleLoad(string bASE_UI, string nameDialog) : this()
    {
        this.bASE_UI = bASE_UI;
        this.nameDialog = nameDialog;
    }
    public string resourcePath;
    public string bundleName;
}
public class ResourceLocator
{
    public static DialogDataBase DialogDataBaseSO;
    public static DialogDataBase DialogFromResSO;
    static Dictionary<object, PathForBundleLoad> _container = new Dictionary<object, PathForBundleLoad>();
    static Dialog.ReferenceSO.BaseContainerSO BaseContainerSO;
    public static void Register<T>(string bundleName, string resourcePath)
    {
        UnRegister<T>();
        // Calling UnRegister first means registering a type again replaces its path instead of
        // throwing on a duplicate key.
        _container.Add(typeof(T), new PathForBundleLoad() { bundleName = bundleName, resourcePath = resourcePath });
    }
    public static void RegisterFromResDialogs(Dialog.ReferenceSO.BaseContainerSO baseContainerSO, Action onFinish = null)
    {
        BaseContainerSO = baseContainerSO;
        // The container builds its list before onFinish runs, so the callback sees a ready
        // container.
        baseContainerSO.InitList();
        if (onFinish != null)
            onFinish();
    }
    public static void RegisterBundleDialogs(Action onFinish = null)
    {
        BaseContainerSO.AddBundleDialogs();
        if (onFinish != null)
            onFinish();
    }
    public static T GetInstance<T>(PathForBundleLoad path)
    {

        // resourcePath becomes "Assets/<path>.prefab", so "UI/Shop" is looked up as
        // "Assets/UI/Shop.prefab". The loaded asset is cloned before it is used.
        GameObject assetBundle = GameObject.Instantiate<GameObject>(MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAsset<GameObject>(path.bundleName
            , string.Format("Assets/{0}.prefab", path.resourcePath), true));
        AssetReferenceUtils.LoadAssets(assetBundle);
        // Returns null when the cloned object lacks a component of type T.
        return assetBundle.GetComponent<T>();
    }

    public static T GetInstance<T>(string idDialog) where T : BaseDialog
    {
        try
        {
            T returnvalue = null;
            returnvalue = BaseContainerSO.GetDialog<T>(idDialog);
            if (returnvalue == null)
            {
                throw new NotImplementedException("Resource not available." + idDialog);
            }
            return returnvalue;
        }
        catch
        {
            throw new NotImplementedException("Resource not available." + idDialog);
        }
    }

    public static T GetInstance<T>() 
    {
        try
        {
            // An unregistered type throws on the dictionary lookup and is rethrown as
            // NotImplementedException, as is any load failure.
            var path = _container[typeof(T)];
            return GetInstance<T>(path);
        }
        catch
        {
            throw new NotImplementedException("Resource not available." );
        }
      
    }
    public static void UnRegister<T>()
    {
        if (_container.ContainsKey(typeof(T)))
        {
            _container.Remove(typeof(T));
        }
    }

    /// <summary>
    /// Clears the shared type map for every caller. The dialog container and the databases stay
    /// set.
    /// </summary>
    public void Reset()
    {
        _container.Clear();
    }
}
