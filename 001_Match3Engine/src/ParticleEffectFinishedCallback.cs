/*
 * Forwards Unity's particle-stopped message to a UnityEvent so listeners learn when the effect
 * finishes.
 */
using UnityEngine;
using UnityEngine.Events;

public class ParticleEffectFinishedCallback : MonoBehaviour
{
    [HideInInspector]
    public UnityEvent stoppedCallback;

    private void OnParticleSystemStopped()
    {
        stoppedCallback?.Invoke();
    }
}
