/*
 * Emits particles from prefabs through shared copies. The first Emit for a prefab instantiates it
 * under this singleton, and later calls reuse that copy, keyed by the prefab's instance ID. Each
 * call emits a count taken from the copy's first burst, one particle at a time, each with its own
 * position and the given color.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleSystemsHolder : MonoSingleton<ParticleSystemsHolder>
{
    private Dictionary<int, ParticleSystem> _psInstances = new Dictionary<int, ParticleSystem>();

    public void Emit(ParticleSystem ps, PSEmitParams emitParams)
    {
        int instanceID = ps.GetInstanceID();
        ParticleSystem particleSystem;
        if (!_psInstances.ContainsKey(instanceID))
        {
            particleSystem = Instantiate(ps.gameObject, transform).GetComponent<ParticleSystem>();
            particleSystem.transform.localPosition = Vector3.zero;
            _psInstances.Add(instanceID, particleSystem);
        }

        ParticleSystem psInstance = _psInstances[instanceID];
        int count = 1;
        var emission = psInstance.emission;
        if (emission.burstCount > 0)
        {
            ParticleSystem.Burst burst = psInstance.emission.GetBurst(0);
            // Integer Random.Range excludes its maximum, so adding 1 makes it inclusive: a burst
            // of 2 to 4 gives 2, 3 or 4. With no bursts, one particle is emitted.
            count = Random.Range((int)burst.minCount,burst.maxCount+1);
        }

        for (int i = 0; i < count; i++)
        {
            ParticleSystem.EmitParams unityEmitParams = GetUnityEmitParams(emitParams);
            psInstance.Emit(unityEmitParams, 1);
        }
    }

    private ParticleSystem.EmitParams GetUnityEmitParams(PSEmitParams emitParams)
    {
        ParticleSystem.EmitParams emit = new ParticleSystem.EmitParams();

        switch (emitParams.shapeType)
        {
            case ParticleSystemShapeType.Circle:
                // Circle picks a random radius and angle around the position in the XY plane; any
                // other shape emits at the exact position.
                float r = Random.Range(0, emitParams.radius);
                float rot = Random.Range(0f, 2 * Mathf.PI);
                emit.position = emitParams.position + new Vector3(r * Mathf.Cos(rot), r * Mathf.Sin(rot));
                break;
            default:
                emit.position = emitParams.position;
                break;
        }

        emit.startColor = emitParams.startColor;
        return emit;
    }
}
