/*
 * Asset holding the item settings list that RatingController resolves and indexes by type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PlayerRating
{
    [CreateAssetMenu(fileName = "RatingSettings", menuName = "Scriptable Objects/Statistics/RatingSettings")]
    public class RatingSettings : ScriptableObject
    {
        public List<RatingItemSettings> ratingItems;
    }
}
