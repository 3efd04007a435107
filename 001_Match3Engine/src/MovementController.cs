/*
 * Walks a character of the garden. A move finds the path to the target over its zone's waypoints
 * (through the task's transitional points; straight to the target when there is no path), then goes
 * from point to point at the speed of its movement (constant, or easing to a slow-down speed near
 * the target), faster while the fast speed is on; from one teleport waypoint to the next it jumps.
 * The character faces where it goes (or away, walking backwards) and, when it arrives, turns to the
 * direction asked for: one of eight, 45 degrees apart from the scene's look vector. While it may
 * not move it waits where it is.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovementController : MonoBehaviour
{
	private const float DIRECTION_STEP = 45f;

	private const float ARRIVE_DISTANCE = 0.01f;

	public string Zone;

	public float fastSpeedMultiplier = 2f;

	private readonly List<IPathPoint> _path = new List<IPathPoint>();

	private readonly ICharacterMovementDirection _forwardDirection = new ForwardMovementDirection();

	private readonly ICharacterMovementDirection _backwardDirection = new BackwardMovementDirection();

	private int _pathIndex;

	private ICharacterMovement _movement;

	private float _speedMultiplier = 1f;

	private int _directionAfter = -1;

	public bool BackwardMovingOn { get; set; }

	public bool CanMove { get; set; } = true;

	public bool CheckObstacle { get; set; } = true;

	public bool IsMoving
	{
		get { return _movement != null; }
	}

	public void MoveToTarget(PathFindingTask task, float speed, int directionToLookAfter)
	{
		StartMove(task, new ConstantSpeedCharacterMovement(speed), directionToLookAfter);
	}

	public void MoveToTarget(Vector3 target, float speed, int directionToLookAfter)
	{
		MoveToTarget(new PathFindingTask { endPosition = target }, speed, directionToLookAfter);
	}

	public void MoveToTarget(Vector3 target, float speed, float slowDownSpeed, int directionToLookAfter)
	{
		StartMove(new PathFindingTask { endPosition = target }, new SlowDownCharacterMovement(speed, slowDownSpeed, transform, target), directionToLookAfter);
	}

	public void Stop()
	{
		_movement = null;
		_path.Clear();
	}

	public bool InPosition(Vector3 position)
	{
		return WaypointUtils.GetWaypointDistance(transform.position, position) < ARRIVE_DISTANCE;
	}

	public void ChangeSpeed(bool fast = false)
	{
		_speedMultiplier = fast ? fastSpeedMultiplier : 1f;
	}

	public float GetCurrentSpeed()
	{
		return IsMoving && CanMove ? _movement.GetCurrentSpeed() * _speedMultiplier : 0f;
	}

	/// <summary>
	/// Turns the character to one of the eight directions; a negative one keeps its facing.
	/// </summary>
	public void SetDirection(int direction)
	{
		if (direction < 0)
		{
			return;
		}
		transform.localRotation = Quaternion.Euler(0f, direction * DIRECTION_STEP, 0f);
	}

	private void StartMove(PathFindingTask task, ICharacterMovement movement, int directionToLookAfter)
	{
		Stop();
		task.startPosition = transform.position;
		List<IPathPoint> found = null;
		task.storeRef = path => found = path;
		MonoSingleton<GameController>.Instance.WayPoints.WaypointSystem.FindPath(Zone, task);
		if (found != null)
		{
			_path.AddRange(found);
		}
		if (_path.Count == 0 || !InPosition(task.endPosition, _path[_path.Count - 1].Position))
		{
			_path.Add(new PathPoint { Position = task.endPosition });
		}
		_pathIndex = 0;
		_directionAfter = directionToLookAfter;
		_movement = movement;
	}

	private static bool InPosition(Vector3 a, Vector3 b)
	{
		return WaypointUtils.GetWaypointDistance(a, b) < ARRIVE_DISTANCE;
	}

	private void Update()
	{
		if (!IsMoving || !CanMove)
		{
			return;
		}
		IPathPoint point = _path[_pathIndex];
		Vector3 position = transform.position;
		Vector3 step = Vector3.MoveTowards(position, point.Position, GetCurrentSpeed() * Time.deltaTime);
		ICharacterMovementDirection direction = BackwardMovingOn ? _backwardDirection : _forwardDirection;
		transform.localRotation = direction.GetLookRotation(transform, point.Position - position);
		transform.position = step;
		if (!InPosition(step, point.Position))
		{
			return;
		}
		transform.position = point.Position;
		_pathIndex++;
		if (_pathIndex < _path.Count && point.WaypointType == WaypointType.Teleport && _path[_pathIndex].WaypointType == WaypointType.Teleport)
		{
			transform.position = _path[_pathIndex].Position;
			_pathIndex++;
		}
		if (_pathIndex >= _path.Count)
		{
			Stop();
			SetDirection(_directionAfter);
		}
	}
}
