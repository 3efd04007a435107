/*
 * An effect made of particle systems: it plays them all when it leaves the pool and lasts as long
 * as the longest of them.
 */
using UnityEngine;

namespace Match3Engine
{
    public class ParticleEffectBase : EffectBase
    {
        public override void OnPoolExit()
        {
            foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true))
            {
                particles.Play();
            }
        }

        public override float GetDuration()
        {
            float duration = 0f;
            foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true))
            {
                duration = Mathf.Max(duration, particles.main.duration);
            }
            return duration;
        }
    }
}
