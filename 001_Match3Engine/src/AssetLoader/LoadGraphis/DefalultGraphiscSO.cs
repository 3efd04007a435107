/*
 * A loader asset holding one serialized model made of a match type, a promo type and a list of
 * keyed sprite lists.
 */
using Match3Engine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoader.LoadGraphis
{
    [CreateAssetMenu(fileName = "DefalultGraphiscSO", menuName = "AssetGraphiscSO/DefalultGraphiscSO")]
    public class DefalultGraphiscSO : ScriptableObject, IGrpahiscLoader
    {
        public DefaultModel Model;

        public List<AssetBundleSprite> GetSpritesByPromoType(Match3Type type, string promoType, string key = "")
        {
            // Both the type and the promo type must match the single model. The first entry whose
            // Key equals key then wins, and a missing key gives null.
            if (Model.PromoType.Equals(promoType) && Model.Type == type)
            {
                return Model.Info.Find(x => x.Key == key)?.Sprites;
            }

            return null;
        }
    }

    [Serializable]
    public class DefaultModel
    {
        public Match3Type Type;
        public string PromoType;
        public List<Data> Info;
    }

    [Serializable]
    public class Data
    {
        public string Key;
        public List<AssetBundleSprite> Sprites;
    }
}
