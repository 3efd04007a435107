/*
 * Serializable toy shop records for chest particle lists, toy ids with analytics names, and icon
 * objects keyed by a bear or dog type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ToyShopEvent
{
    [System.Serializable]
    public struct ChestParticlesData
    {
        public List<GameObject> particles;
    }

    [System.Serializable]
    public struct ToyAnalyticsData
    {
        public int id;
        public string name;
    }

    [System.Serializable]
    public struct ToyShopGameUIPartIconData
    {
        public ToyShopGameUIPartIconType type;
        public GameObject icon;
    }

    public enum ToyShopGameUIPartIconType
    {
        BEAR = 0,
        DOG = 1,
    }
}
