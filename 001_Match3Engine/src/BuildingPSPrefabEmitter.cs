/*
 * Building animation step that, after its delay, emits the particle system prefab's particles at
 * the emit position through the scene's particle systems holder.
 */
using UnityEngine;

public class BuildingPSPrefabEmitter : IBuildingAnimation
{
	private ParticleSystem _prefab;
	private PSEmitParams _emitParams;
	private float _delay;
	private Coroutine _emit;

	public BuildingPSPrefabEmitter(ParticleSystem prefab, PSEmitParams emitParams, float delay)
	{
		_prefab = prefab;
		_emitParams = emitParams;
		_delay = delay;
	}

	public void Play()
	{
		if (_prefab == null)
		{
			return;
		}
		_emit = InvokeHelper.Invoke(Emit, _delay);
	}

	public void Kill()
	{
		if (_emit != null && InvokeHelper.HasInstance)
		{
			InvokeHelper.Instance.StopCoroutine(_emit);
		}
		_emit = null;
	}

	private void Emit()
	{
		_emit = null;
		MonoSingleton<ParticleSystemsHolder>.Instance.Emit(_prefab, _emitParams);
	}
}
