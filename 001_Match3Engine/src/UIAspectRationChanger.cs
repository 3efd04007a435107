/*
 * A value that follows the screen's aspect ratio: UpdateValue reads the screen's width to height and
 * passes on (onValueChanged) the value between _minValue and _maxValue that it takes between
 * _minAspect and _maxAspect, as the event dialogs shift the dialog they stand beside by it
 * (UpdateTargetDialogPosition).
 */
using UnityEngine;

public class UIAspectRationChanger : MonoBehaviour
{
	[SerializeField] private float _minAspect = 0.46f;
	[SerializeField] private float _maxAspect = 0.75f;
	[SerializeField] private float _minValue;
	[SerializeField] private float _maxValue;
	[SerializeField] private UnityEventFloat _onValueChanged = new UnityEventFloat();

	public void UpdateValue()
	{
		float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : _minAspect;
		float value = Mathf.Lerp(_minValue, _maxValue, Mathf.InverseLerp(_minAspect, _maxAspect, aspect));
		_onValueChanged.Invoke(value);
	}
}
