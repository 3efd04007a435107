/*
 * Dialog reference asset that returns its dialog prefab by forwarding GetSource to a serializable
 * asset-bundle wrapper.
 */
using UnityEngine;

namespace Dialog.ReferenceSO
{
    [CreateAssetMenu(menuName = Constants.CREATE_ASSET_MENU + "BundleReferenceDialog")]
    public class BundleReferenceDialog : ReferenceDialog
    {
        public AssetBundleWindow asset;
        public override BaseDialog GetSource()
        {
            return asset.GetSource();
        }
    }

    [System.Serializable]
    public class AssetBundleWindow : AssetBundleComponent<BaseDialog> { }
}
