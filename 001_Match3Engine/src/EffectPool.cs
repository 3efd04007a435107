/*
 * A pool of one effect: GetObject hands out an effect that is back in the pool (a copy of the pool's
 * prefab, or a blank one when none is set) and takes it back when it despawns.
 */
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;

public class EffectPool
{
    public EffectBase prefab;

    private readonly Stack<EffectBase> _free = new Stack<EffectBase>();

    public EffectBase GetObject()
    {
        EffectBase effect = _free.Count > 0 ? _free.Pop() : null;
        if (effect == null)
        {
            effect = prefab != null ? Object.Instantiate(prefab) : new GameObject("Effect").AddComponent<SlotsParticleEffect>();
            EffectBase made = effect;
            effect.DespawnAction = () =>
            {
                made.OnPoolEnter();
                made.gameObject.SetActive(false);
                _free.Push(made);
            };
        }
        effect.gameObject.SetActive(true);
        effect.OnPoolExit();
        return effect;
    }
}
