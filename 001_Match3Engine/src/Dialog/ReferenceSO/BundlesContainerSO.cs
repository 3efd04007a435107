/*
 * Asset holding a list of asset-bundle entries, each pointing at a DialogDataBase. The nested
 * subclass gives the generic wrapper a concrete type that Unity can serialize.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dialog.ReferenceSO
{
    [CreateAssetMenu(menuName = Constants.CREATE_ASSET_MENU + "BundlesContainerSO")]
    public class BundlesContainerSO : ScriptableObject
    {
        [System.Serializable]
        public class AssetBundleDialogDataBase : AssetBundleObject<DialogDataBase> { }
        public List<AssetBundleDialogDataBase> ListDatabases;
    }
}
