/*
 * Prepares a GameObject hierarchy, inactive children included, by loading every asset reference
 * whose NeedLoad returns true and then applying every text style.
 */
using UnityEngine;

public static class AssetReferenceUtils
{
    public static void LoadAssets(GameObject go)
    { 
        var component = go.GetComponentsInChildren<BaseAssetReference>(true);
        foreach(var c in component)
        {
            if (c.NeedLoad())
            {
                c.LoadObject();
            }
        }
        // This pass also reaches styles that UITextMeshAssetRef already applied in the loop above,
        // so those styles run twice.
        var textStyleCom = go.GetComponentsInChildren<TextStyleComponent>(true);
        foreach(var style in textStyleCom)
        {
               style.ApplyStyle();
        }
    }
}
