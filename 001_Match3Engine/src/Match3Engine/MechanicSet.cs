/*
 * The settings of one board mechanic (a chip, an ability, a substrate), found by its name: its
 * item prefab, the prefab that flies when it is collected, its sounds, and its effects by name.
 * PlayEffect puts a copy of the named effect at a position; a set without that effect plays none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine
{
    [CreateAssetMenu(fileName = "MechanicSet", menuName = "Match3/MechanicSet")]
    public class MechanicSet : ScriptableObject
    {
        [Serializable]
        public class EffectItem
        {
            public string name;
            public GameObject prefab;
        }

        public GameObject itemPrefab;
        public GameObject collectPrefab;
        public TileAudioFXData audioFXData;
        public List<EffectItem> effects = new List<EffectItem>();

        /// <summary>
        /// A new copy of the named effect, or null when the set has none.
        /// </summary>
        public T GetEffectCopy<T>(string effectName) where T : Component
        {
            EffectItem item = effects.Find(x => x.name == effectName);
            if (item == null || item.prefab == null)
            {
                return null;
            }
            GameObject copy = Instantiate(item.prefab);
            return copy.GetComponent<T>();
        }

        public T PlayEffect<T>(string effectName, Vector3 position) where T : Component
        {
            T effect = GetEffectCopy<T>(effectName);
            if (effect != null)
            {
                effect.transform.position = position;
            }
            return effect;
        }
    }
}
