/*
 * Animates one float property of a sprite's shared material between two values over a set time,
 * after a delay, as a coroutine that Play starts; when the flag is set, the original shared
 * material is restored at the end.
 */
using System.Collections;
using UnityEngine;

public class BuildingMaterialAnimation : IBuildingAnimation
{
	private CachedGameObject _cgo;
	private Material _mat;
	private float _duration;
	private string _animParam;
	private float _startValue;
	private float _endValue;
	private float _delay;
	private bool _setOriginalMat;
	private Material _originalSharedMaterial;

	public BuildingMaterialAnimation(CachedGameObject cgo, float duration, string animParam, float startValue, float endValue, float delay, bool setOriginalMat, Material originalMaterial)
	{
		this._cgo = cgo;
		_duration = duration;
		_animParam = animParam;
		_startValue = startValue;
		_endValue = endValue;
		_delay = delay;
		_setOriginalMat = setOriginalMat;
		_originalSharedMaterial = originalMaterial;
	}

	public void Play()
	{
		InvokeHelper.Invoke(ParamAnim(_cgo));
	}

	public IEnumerator ParamAnim(CachedGameObject cgo)
	{
		float currTime = 0;
		// The start value is written before the delay so the property holds it while waiting;
		// since this is the shared material, every renderer using it sees the change.
		cgo.spriteRenderer.sharedMaterial.SetFloat(_animParam, _startValue);
		yield return new WaitForSeconds(_delay);
		
		do
		{
			// Example: with duration 2 and values 0 to 1, after 0.5 seconds the value is 0.25;
			// Lerp clamps past the end.
			float lerpedValue = Mathf.Lerp(_startValue, _endValue, currTime / _duration);
			cgo.spriteRenderer.sharedMaterial.SetFloat(_animParam, lerpedValue);
			currTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		} while (currTime <= _duration);

		if (_setOriginalMat)
		{
			_cgo.spriteRenderer.sharedMaterial = _originalSharedMaterial;
		}
		
	}

	public void Kill() { }
}
