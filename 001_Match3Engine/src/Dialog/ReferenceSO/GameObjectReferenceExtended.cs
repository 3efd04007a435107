/*
 * Game-object reference that picks its source each time it is asked. It uses the inherited base
 * entry when the subscription manager reports no subscription, and otherwise uses its own
 * subscription bundle entry.
 */
using Core.GameSubscription;
using UnityEngine;

namespace Dialog.ReferenceSO
{
    [CreateAssetMenu(menuName = Constants.CREATE_ASSET_MENU + "GameObjectReferenceExtended")]
    public class GameObjectReferenceExtended : GameObjectReference
    {
        public AssetBundleGameObject assetSubscription;

        public override GameObject GetSource()
        {
            var subscriptionState = MonoSingleton<SubscriptionMainManager>.Instance.GetSubscription();
            // A null subscription state selects assetBase, which is inherited from
            // GameObjectReference.
            if(subscriptionState == null)
            {
                return assetBase.GetSource();
            }
            else
            {
                return assetSubscription.GetSource();
            }
        }

    }
}
