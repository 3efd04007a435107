/*
 * Saved record for one rating type, with the type stored as an int and its hit count.
 */
using System;

namespace PlayerRating
{
    [Serializable]
    public class RatingItemSavedData
    {
        [ExtendedDataMember("t", null, DataMemberSerializationOptions.Compact, null)]
        public int type;
        [ExtendedDataMember("h", null, DataMemberSerializationOptions.Compact, null)]
        public int hits;
    }
}
