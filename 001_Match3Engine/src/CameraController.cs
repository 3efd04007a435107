/*
 * The garden's camera. Commands move it to a point (by a lerp, at once, or along the quest curve in
 * a given time), make it follow an object, or zoom it (along the quest zoom curve, or at once); the
 * movement and zoom strategies run each frame until the target is reached. A command of a lower
 * priority than MinCommandPriority, or than the command that still moves the camera, is refused.
 * While no command moves it and it is not freezed, the player drags it. The constraints found on the
 * camera clamp its targets unless they are disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{
	public enum CommandPriority
	{
		Default,
		High,
		FUE
	}

	private const float POSITION_EPSILON = 0.01f;

	private const float ZOOM_EPSILON = 0.01f;

	public float defaultLerpValue = 5f;

	[SerializeField]
	private float _cutsceneLerpValue = 3f;

	[SerializeField]
	private AnimationCurve _questMovementCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));

	[SerializeField]
	private AnimationCurve _questZoomCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));

	private Camera _camera;

	private ICameraMovement _movement;

	private ICameraZoom _zoom;

	private Vector2 _targetPosition;

	private Transform _targetTransform;

	private float _targetZoom;

	private CommandPriority _commandPriority;

	private readonly List<ICameraConstraints> _constraints = new List<ICameraConstraints>();

	private bool _constraintsDisabled;

	private bool _zoomIgnoresConstraints;

	private bool _dragging;

	private Vector3 _dragWorldPoint;

	public CommandPriority MinCommandPriority { get; set; }

	public bool IsFreezed { get; set; }

	public float CutsceneLerpValue
	{
		get { return _cutsceneLerpValue; }
	}

	public bool IsZooming
	{
		get { return _zoom != null; }
	}

	public bool IsMovingToTarget
	{
		get { return _movement != null; }
	}

	public float CurrentZoom
	{
		get { return _camera != null ? _camera.orthographicSize : _targetZoom; }
		private set
		{
			if (_camera != null)
			{
				_camera.orthographicSize = value;
			}
		}
	}

	private void Awake()
	{
		_camera = GetComponent<Camera>();
		_targetPosition = transform.position;
		_targetZoom = CurrentZoom;
		foreach (MonoBehaviour component in GetComponents<MonoBehaviour>())
		{
			ICameraConstraints constraints = component as ICameraConstraints;
			if (constraints != null)
			{
				constraints.Init(this);
				_constraints.Add(constraints);
			}
		}
	}

	public bool IsTargetPositionAchieved()
	{
		return Vector2.Distance(transform.position, _targetPosition) < POSITION_EPSILON;
	}

	public void MoveCameraByTargetPosition(Vector3 position, float lerpValue, CommandPriority priority = CommandPriority.Default)
	{
		if (TryTakeCommand(priority))
		{
			StartMovement(position, new LerpCameraMovement(lerpValue));
		}
	}

	public void MoveCameraByTargetPositionImmediately(Vector3 position, CommandPriority priority = CommandPriority.Default)
	{
		if (TryTakeCommand(priority))
		{
			StartMovement(position, new ImmediateCameraMovement());
		}
	}

	/// <summary>
	/// Moves the camera along the quest curve, reaching the point in the given time.
	/// </summary>
	public void MoveCameraByQuestTargetPosition(Vector3 position, float time, CommandPriority priority = CommandPriority.Default)
	{
		if (!TryTakeCommand(priority))
		{
			return;
		}
		Vector2 target = ClampTargetPosition(position);
		StartMovement(position, time > 0f ? (ICameraMovement)new QuestCameraMovement(transform.position, target, _questMovementCurve, time) : new ImmediateCameraMovement());
	}

	/// <summary>
	/// The camera follows the object: along the quest curve for the given time, then by the lerp.
	/// </summary>
	public void SetTargetTransformByQuest(Transform target, float lerpValue, float time, CommandPriority priority = CommandPriority.Default)
	{
		if (target == null || !TryTakeCommand(priority))
		{
			return;
		}
		_targetTransform = target;
		_targetPosition = ClampTargetPosition(target.position);
		ICameraMovement follow = new LerpCameraMovement(lerpValue);
		_movement = time > 0f ? new AnimCurveCameraMovementWithFallback(transform.position, _questMovementCurve, follow, time) : follow;
	}

	/// <summary>
	/// Stops following an object and any movement, unless a command of a higher priority moves the
	/// camera.
	/// </summary>
	public void ResetTargetTransform(CommandPriority priority)
	{
		if (_movement != null && priority < _commandPriority)
		{
			return;
		}
		_targetTransform = null;
		_movement = null;
		_targetPosition = transform.position;
		_commandPriority = CommandPriority.Default;
	}

	public void FocusOnTarget(Vector3 position, Action onComplete = null)
	{
		MoveCameraByTargetPosition(position, defaultLerpValue);
		if (onComplete != null)
		{
			InvokeHelper.Invoke(onComplete, new CameraIsMovingToTargetYieldInstruction(this));
		}
	}

	public void ZoomCameraByQuest(float zoom, bool immediately = false, bool ignoreConstraints = false)
	{
		_targetZoom = zoom;
		_zoomIgnoresConstraints = ignoreConstraints;
		if (immediately)
		{
			_zoom = null;
			CurrentZoom = zoom;
			return;
		}
		_zoom = new AnimCurveCameraZoom(CurrentZoom, _questZoomCurve);
	}

	public void DisableCameraConstraints(bool disable)
	{
		_constraintsDisabled = disable;
	}

	private bool TryTakeCommand(CommandPriority priority)
	{
		if (priority < MinCommandPriority || (_movement != null && priority < _commandPriority))
		{
			return false;
		}
		_commandPriority = priority;
		_dragging = false;
		return true;
	}

	private void StartMovement(Vector3 position, ICameraMovement movement)
	{
		_targetTransform = null;
		_targetPosition = ClampTargetPosition(position);
		_movement = movement;
	}

	private Vector2 ClampTargetPosition(Vector2 position)
	{
		if (_constraintsDisabled || (_zoomIgnoresConstraints && IsZooming))
		{
			return position;
		}
		foreach (ICameraConstraints constraints in _constraints)
		{
			position = constraints.ClampTargetPosition(position);
		}
		return position;
	}

	private void LateUpdate()
	{
		foreach (ICameraConstraints constraints in _constraints)
		{
			constraints.Update();
		}
		if (_movement != null)
		{
			UpdateMovement();
		}
		else if (!IsFreezed)
		{
			UpdateDrag();
		}
		if (_zoom != null)
		{
			float zoom = _zoom.Zoom(CurrentZoom, _targetZoom);
			if (Mathf.Abs(zoom - _targetZoom) < ZOOM_EPSILON)
			{
				zoom = _targetZoom;
				_zoom = null;
			}
			CurrentZoom = zoom;
		}
	}

	private void UpdateMovement()
	{
		if (_targetTransform != null)
		{
			_targetPosition = ClampTargetPosition(_targetTransform.position);
		}
		Vector2? newTarget = _movement.ShouldUpdateTargetPosition(this);
		if (newTarget.HasValue)
		{
			_targetPosition = ClampTargetPosition(newTarget.Value);
		}
		SetPosition(_movement.Move(transform, _targetPosition));
		if (_targetTransform == null && !_movement.IsMoving(this))
		{
			SetPosition(_targetPosition);
			_movement = null;
			_commandPriority = CommandPriority.Default;
		}
	}

	private void UpdateDrag()
	{
		if (_camera == null || !Input.GetMouseButton(0))
		{
			_dragging = false;
			return;
		}
		Vector3 worldPoint = _camera.ScreenToWorldPoint(Input.mousePosition);
		if (_dragging)
		{
			Vector2 target = (Vector2)transform.position + (Vector2)(_dragWorldPoint - worldPoint);
			SetPosition(ClampTargetPosition(target));
			_targetPosition = transform.position;
			worldPoint = _camera.ScreenToWorldPoint(Input.mousePosition);
		}
		_dragging = true;
		_dragWorldPoint = worldPoint;
	}

	private void SetPosition(Vector2 position)
	{
		transform.position = new Vector3(position.x, position.y, transform.position.z);
	}
}
