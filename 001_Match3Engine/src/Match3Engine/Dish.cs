/*
 * A chip derived from Juice that caches itself in the field on Awake. When destroyed, it plays the
 * move sound, leaves the field cache and chip list, reports a movement change, detaches from its
 * parent and destroys its GameObject.
 */
using UnityEngine;

namespace Match3Engine
{
    public class Dish : Juice
    {
        public void Initialize()
        {
            collectId = 61; 
        }

        protected override void Awake()
        {
            InitChip();

            // The HasInstance checks let the chip be created or destroyed when no field instance
            // exists.
            if (FieldAssistant.HasInstance)
                FieldAssistant.Instance.CacheItem(this);
        }

        protected override void DestroyChip()
        {
            matching = false;

            AudioAssistant.Instance.Shot(AudioFXData.MoveClipName);

            if (FieldAssistant.HasInstance)
                FieldAssistant.Instance.RemoveCachedItem(this);
            
            if (SessionAssistant.HasInstance) SessionAssistant.logic.MovementIDChanged();
            
            if (FieldAssistant.HasInstance) 
                FieldAssistant.Instance.allChips.Remove(this);
            
            ParentRemove();

            Destroy(gameObject);

        }
    }
}
