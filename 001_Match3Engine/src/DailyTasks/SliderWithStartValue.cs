/*
 * A progress slider that never looks empty: SetValue shows value out of max, the fill starting from
 * _startValue (a share of the bar, 0 to 1) so that a task just begun still shows a sliver.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderWithStartValue : MonoBehaviour
{
	[SerializeField]
	private Slider _slider;

	[SerializeField, Range(0f, 1f)]
	private float _startValue;

	public Slider Slider
	{
		get { return _slider; }
	}

	public void SetValue(float value, float max)
	{
		_slider.minValue = 0f;
		_slider.maxValue = 1f;
		float share = max > 0f ? Mathf.Clamp01(value / max) : 1f;
		_slider.value = _startValue + (1f - _startValue) * share;
	}
}
