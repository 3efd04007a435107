/*
 * A level's difficulty settings: the fruit chances and the rainbow's capacity.
 */
using UnityEngine;

namespace Match3Engine.DCS
{
    [CreateAssetMenu(fileName = "LevelDCSettings", menuName = "Match3/LevelDCSettings")]
    public class LevelDCSettings : ScriptableObject
    {
        public FruitChanceDCSet fruitChances;
        public RainbowCapacityDCSet rainbowCapacity;
    }
}
