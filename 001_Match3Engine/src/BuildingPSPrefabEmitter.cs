/*
 * Building animation step that, after its delay, makes a copy of a particle system prefab at the
 * emit position, with the emit colour, and plays it; the copy goes when its effect has run.
 */
using System.Collections;
using UnityEngine;

public class BuildingPSPrefabEmitter : IBuildingAnimation
{
	private ParticleSystem _prefab;
	private PSEmitParams _emitParams;
	private float _delay;
	private ParticleSystem _instance;
	private bool _killed;

	public BuildingPSPrefabEmitter(ParticleSystem prefab, PSEmitParams emitParams, float delay)
	{
		_prefab = prefab;
		_emitParams = emitParams;
		_delay = delay;
	}

	public void Play()
	{
		_killed = false;
		InvokeHelper.Invoke(Emit());
	}

	public void Kill()
	{
		_killed = true;
		if (_instance != null)
		{
			Object.Destroy(_instance.gameObject);
			_instance = null;
		}
	}

	private IEnumerator Emit()
	{
		if (_delay > 0)
		{
			yield return new WaitForSeconds(_delay);
		}
		if (_killed || _prefab == null)
		{
			yield break;
		}
		_instance = Object.Instantiate(_prefab, _emitParams.position, Quaternion.identity);
		_instance.startColor = _emitParams.startColor;
		_instance.Play();
		ParticleSystem instance = _instance;
		while (instance != null && instance.isPlaying)
		{
			yield return null;
		}
		if (instance != null)
		{
			Object.Destroy(instance.gameObject);
		}
	}
}
