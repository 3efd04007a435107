/*
 * A screen element that stays over a point of the garden's world: a target object plus an offset
 * (with no target the offset is the world point itself). Each frame it takes that point through the
 * main camera to the screen and sets its place in its parent's rectangle (parentRectTransform, else
 * the screen). UpdateScale keeps it as large to the eye as at the scene's default zoom, times a
 * multiplier.
 */
using UnityEngine;

public class UIMapAttachedElement : MonoBehaviour
{
	public RectTransform parentRectTransform;

	protected Transform _target;

	protected Vector3 _offset;

	private bool _hasTarget;

	public Transform Target
	{
		get { return _target; }
	}

	public void SetTarget(Transform target, Vector3 offset = default(Vector3))
	{
		_target = target;
		_offset = offset;
		_hasTarget = true;
		UpdateState();
	}

	public Vector3 GetWorldPosition()
	{
		return (_target != null ? _target.position : Vector3.zero) + _offset;
	}

	protected virtual void LateUpdate()
	{
		UpdateState();
	}

	protected virtual void UpdateState()
	{
		Camera camera = Camera.main;
		if (!_hasTarget || camera == null)
		{
			return;
		}
		Vector3 screenPoint = camera.WorldToScreenPoint(GetWorldPosition());
		RectTransform rectTransform = transform as RectTransform;
		Vector2 localPoint;
		if (rectTransform != null && parentRectTransform != null
			&& RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRectTransform, screenPoint, null, out localPoint))
		{
			transform.position = parentRectTransform.TransformPoint(new Vector3(localPoint.x, localPoint.y, 0f));
		}
		else
		{
			transform.position = new Vector3(screenPoint.x, screenPoint.y, 0f);
		}
	}

	protected void UpdateScale(float multiplier)
	{
		Camera camera = Camera.main;
		if (camera == null || camera.orthographicSize <= 0f)
		{
			return;
		}
		float defaultZoom = ResourceManager.GetSceneSettings().defaultCameraZoom;
		float scale = defaultZoom > 0f ? defaultZoom / camera.orthographicSize : 1f;
		if (multiplier > 0f)
		{
			scale *= multiplier;
		}
		transform.localScale = new Vector3(scale, scale, 1f);
	}
}
