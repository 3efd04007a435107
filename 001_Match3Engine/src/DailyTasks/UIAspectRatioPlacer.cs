/*
 * Places its RectTransform for the screen's shape: UpdatePosition puts it at the anchored position
 * set between _narrowPosition (at _narrowAspect, width / height) and _widePosition (at _wideAspect),
 * in proportion to the screen's aspect.
 */
using UnityEngine;

public class UIAspectRatioPlacer : MonoBehaviour
{
	[SerializeField]
	private float _narrowAspect = 9f / 21f;

	[SerializeField]
	private Vector2 _narrowPosition;

	[SerializeField]
	private float _wideAspect = 3f / 4f;

	[SerializeField]
	private Vector2 _widePosition;

	public void UpdatePosition()
	{
		float aspect = (float)Screen.width / Screen.height;
		float t = Mathf.InverseLerp(_narrowAspect, _wideAspect, aspect);
		((RectTransform)transform).anchoredPosition = Vector2.Lerp(_narrowPosition, _widePosition, t);
	}
}
