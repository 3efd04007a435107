/*
 * Contract that returns bundle sprites for a Match3Type, a promo type string and a key.
 */
using System.Collections.Generic;
using Match3Engine;

namespace AssetLoader.LoadGraphis
{
    public interface IGrpahiscLoader
    {
        List<AssetBundleSprite> GetSpritesByPromoType(Match3Type type, string promoType, string key);
    }
}
