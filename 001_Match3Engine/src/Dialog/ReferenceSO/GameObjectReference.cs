/*
 * A reference to a prefab of an asset bundle: GetSource gives the prefab that assetBase names
 * (GameObjectReferenceExtended gives another one while a subscription runs).
 */
using UnityEngine;

namespace Dialog.ReferenceSO
{
    [CreateAssetMenu(menuName = Constants.CREATE_ASSET_MENU + "GameObjectReference")]
    public class GameObjectReference : BaseGameObjectReference
    {
        public AssetBundleGameObject assetBase;

        public override GameObject GetSource()
        {
            return assetBase.GetSource();
        }
    }
}
