/*
 * The chance that new chips take a colour.
 */
using System;

namespace Match3Engine.DCS
{
    [Serializable]
    public struct FruitChance
    {
        public int colorId;
        public int chance;
    }
}
