/*
 * A loader asset holding several models. A lookup takes the first model with a matching type and
 * promo type, then that model's first entry with the given key, and yields null when either is
 * absent.
 */
using Match3Engine;
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoader.LoadGraphis
{
    [CreateAssetMenu(fileName = "EventGraphisSO", menuName = "AssetGraphiscSO/EventGraphisSO")]
    public class EventGraphisSO : ScriptableObject, IGrpahiscLoader
    {
        public List<DefaultModel> PartCustomModel;
        public List<AssetBundleSprite> GetSpritesByPromoType(Match3Type type, string promoType, string key = "")
        {
            return PartCustomModel.Find(s => s.Type == type && s.PromoType.Equals(promoType))?.Info.Find(x => x.Key == key)?.Sprites;
        }
    }
}
