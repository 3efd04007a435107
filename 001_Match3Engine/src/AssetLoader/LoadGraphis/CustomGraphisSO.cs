/*
 * A loader asset that can be created from the asset menu; its lookup returns null for every
 * argument, so callers get no sprites.
 */
using Match3Engine;
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoader.LoadGraphis
{
    [CreateAssetMenu(fileName = "CustomGraphisSO", menuName = "AssetGraphiscSO/CustomGraphisSO")]
    public class CustomGraphisSO : ScriptableObject, IGrpahiscLoader
    {
        public List<AssetBundleSprite> GetSpritesByPromoType(Match3Type type, string promoType, string key = "")
        {
            return null;
        }
    }
}
