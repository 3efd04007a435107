/*
 * Holds two level data-set nodes for Match3. The first overrides fruit spawn probabilities per
 * color id. The second carries a rainbow capacity that counts as usable only when positive.
 */
using Assets.Scripts.Cutscene;
using Match3Engine.DCS;
using Match3Level;
using UnityEngine;

namespace Match3Engine.DCS
{
    [NodeGroup("Match3")]
    public class FruitChanceDCSet : BaseLevelDCSet
    {
        public FruitChance[] chances;

        /// <summary>
        /// Linear search where the first match wins. When no entry matches, it returns a marker
        /// with colorId -1 that callers treat as "no override".
        /// </summary>
        FruitChance GetFruitChanceForId(int id)
        {
            for (int i = 0; i < chances.Length; i++)
            {
                if (chances[i].colorId == id)
                {
                    return chances[i];
                }
            }

            return new FruitChance {colorId = -1, chance = 0};
        }

        /// <summary>
        /// Writes in place into the given data. Fruits whose num has an entry get its chance; the
        /// others keep their probability.
        /// </summary>
        public void ProcessFruitsChance(FieldDataSO fd)
        {
            var len = fd.fruits.Length;
            for (int i = 0; i < len; i++)
            {
                var fc = GetFruitChanceForId(fd.fruits[i].num);
                if (fc.colorId >= 0)
                {
                    fd.fruits[i].probability = fc.chance;
                }
            }
        }
    }

    [NodeGroup("Match3")]
    public class RainbowCapacityDCSet : BaseLevelDCSet
    {
        public int capacity;

        public int GetCapacity()
        {
            return capacity;
        }

        /// <summary>
        /// A capacity of zero or less disables this set even when the base check passes.
        /// </summary>
        public override bool CanUse()
        {
            return base.CanUse() && capacity > 0;
        }
    }
}
