/*
 * Base for pooled visual effects. A pool can set DespawnAction to take the object back; Despawn
 * destroys the object instead when no action is set.
 */
using UnityEngine;

namespace Match3Engine
{
    public class EffectBase : MonoBehaviour, IUnityPoolable
    {
        // -----------
        // PUBLIC API
        // -----------

        GameObject IUnityPoolable.gameObject { get { return base.gameObject; } }
        public System.Action DespawnAction { get; set; }

        public virtual void OnPoolEnter() { }
        public virtual void OnPoolExit() { }

        /// <summary>
        /// Both return zero unless a subclass overrides them.
        /// </summary>
        public virtual float GetDuration() { return 0f; }
        public virtual float GetActualDuration() { return 0f; }

        // --------------
        // SPAWN/DESPAWN
        // --------------

        public EffectBase Spawn(Transform parent, Vector3 pos)
        {
            // Reparents without keeping the world position, then sets the world position
            // explicitly so pos wins over the parent's transform.
            transform.SetParent(parent, false);
            transform.position = pos;

            return this;
        }

        public virtual void Despawn()
        {
            if (DespawnAction != null)
                DespawnAction();
            else
                Destroy(gameObject);
        }
    }
}
