/*
 * Dialog reference asset holding three bundle entries for the base, subscription and current
 * dialog.
 */
using Core.GameSubscription;
using UnityEngine;

namespace Dialog.ReferenceSO
{
    [CreateAssetMenu(menuName = Constants.CREATE_ASSET_MENU + "SubscriptionReferenceDialog")]
    public class SubscriptionReferenceDialog : ReferenceDialog
    {
        public AssetBundleWindow assetBase;
        public AssetBundleWindow assetSubscription;
        public AssetBundleWindow assetCurrent;

        /// <summary>
        /// Returns null, so DialogDataBase.GetWindow yields null for this entry.
        /// </summary>
        public override BaseDialog GetSource()
        {
            return null;
        }
    }
}
