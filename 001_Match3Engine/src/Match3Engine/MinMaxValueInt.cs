/*
 * Serializable integer range whose GetRandom uses Unity's integer Random.Range, returning a value
 * from min up to but not including max.
 */
using UnityEngine;

namespace Match3Engine
{
    [System.Serializable]
    public struct MinMaxValueInt
    {
        public int min;
        public int max;
        
        public MinMaxValueInt(int minValue, int maxValue)
        {
            min = minValue;
            max = maxValue;
        }

        public int GetRandom()
        {
            return Random.Range(min, max);
        }
    }
}
