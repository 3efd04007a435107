/*
 * Dialog reference asset that returns its directly assigned dialog prefab as it is, with no bundle
 * lookup.
 */
using UnityEngine;
namespace Dialog.ReferenceSO
{
    [CreateAssetMenu(menuName = Constants.CREATE_ASSET_MENU + "DirectReferenceWindow")]
    public class DirectReferenceDialog : ReferenceDialog
    {
        public BaseDialog asset;
        public override BaseDialog GetSource()
        {
            return asset;
        }
    }
}
