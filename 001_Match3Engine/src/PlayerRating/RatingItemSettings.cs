/*
 * Inspector entry for one rating type: points per hit, sprite, description key and enabled flag,
 * which defaults to true.
 */
using System;

namespace PlayerRating
{
    [Serializable]
    public class RatingItemSettings
    {
        public StatisticsItemType type;
        public int rating;
        public AssetBundleSprite sprite;
        public string descriptionKey;
        public bool isEnabled = true;
    }
}
