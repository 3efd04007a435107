/*
 * Runtime view of one rating type, with display fields copied from its settings and a hit count
 * kept in a shared saved record.
 */
using UnityEngine;

namespace PlayerRating
{
    public class RatingItem
    {
        RatingItemSavedData _saveData;
        
        /// <param name="data">for saves load</param>
        public RatingItem(ref RatingItemSavedData data)
        {
            _saveData = data;
        }

        public RatingItem()
        {
        }

        public StatisticsItemType type;
        public Sprite sprite;
        public int ratingPerHit;
        public string descKey;
        public bool isEnable;

        /// <summary>
        /// Reads zero when no record is attached; the setter writes into the shared record.
        /// </summary>
        public int Hits
        {
            get
            {
                if (_saveData == null)
                {
                    return 0;
                }
                return _saveData.hits;
            }
            set
            {
                _saveData.hits = value;
            }
        }

        /// <summary>
        /// Points earned so far, e.g. 10 per hit times 3 hits gives 30.
        /// </summary>
        public int Rating
        {
            get { return ratingPerHit * Hits; }
        }
        
        public void ApplySettings(RatingItemSettings setting)
        {
            type = setting.type;
            sprite = setting.sprite.GetSource();
            ratingPerHit = setting.rating;
            descKey = setting.descriptionKey;
            isEnable = setting.isEnabled;
        }
    }
}
