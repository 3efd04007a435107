/*
 * Serializable data pairing an integer X/Y offset with a set of game objects.
 */
using UnityEngine;

namespace Match3Engine
{
    [System.Serializable]
    public class SlotEffect
    {
        public int OffsetX;
        public int OffsetY;
        public GameObject[] GameObjects;
    }
}
