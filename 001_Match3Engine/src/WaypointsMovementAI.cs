/*
 * Moves an animal along a list of waypoints, turning it toward each one on the horizontal plane
 * and stepping it at the current speed. SetWaypointsToMove copies a path and starts motion. Update
 * then uses waypoints from the front of the list, pausing at any waypoint with a pause time, and
 * calls RemoveAnimal once the list is empty. Movement runs only while isAIRunning is true and no
 * pause is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaypointsMovementAI : BaseAnimalAI
{
    private Transform _transform;
    private Quaternion _newRotation;
    private Animator _animator;

    private bool _isRotate;

    private bool _isMoving;

    private bool _isPaused;
    private bool _canAnim;

    private List<WayPoint> _waypoints = new List<WayPoint>();

    private string animParName = "forward";

    /// <summary>
    /// Angle in degrees below which the turn toward _newRotation counts as finished.
    /// </summary>
    private float _delta = 0.005f;
    private const float ROTATION_SPEED = 3;
    private float _deltarotationSpeed = 1;
    private float _currentSpeed = 1f;

    private float _pauseEndTime;
    public float speed;

    void Start()
    {
        _transform = GetComponent<Transform>();
        _animator = GetComponent<Animator>();
        _canAnim = _animator != null;
    }

    #region Init start movement, speed, rotation
    public void SetWaypointsToMove(List<WayPoint> path)
    {
        // A null path leaves the current waypoints and movement state as they were.
        if (path == null) return;

        _waypoints.Clear();
        _waypoints.AddRange(path);

        if (_waypoints.Count > 0)
        {
            _isMoving = true;
        }
    }

    public void SetCurrentSpeed(float speed) => _currentSpeed = speed;
    /// <summary>
    /// Restores the speed set in the public speed field.
    /// </summary>
    public void SetCurrentSpeed() => _currentSpeed = speed;
    #endregion

    #region Update invocations
    void Update()
    {
        // If AI active
        if (isAIRunning && !_isPaused)
        {
            #region Rotation
            if (_isRotate)
            {
                // The turn covers a fraction of the remaining angle each frame: at 60 fps that is
                // 3 * 1 / 60 = 0.05, or 0.1 within 1 unit of the target.
                _transform.rotation = Quaternion.Lerp(_transform.rotation, _newRotation, ROTATION_SPEED * _deltarotationSpeed * Time.deltaTime);

                var angleInDif = Quaternion.Angle(transform.rotation, _newRotation);
                if (angleInDif <= _delta)
                {
                    _isRotate = false;
                }
            }
            #endregion

            
            // If animal not finish movement by next waypoint
            if (_isMoving)
            {
                // Setup animation value
                if (_canAnim) _animator.SetFloat(animParName, _currentSpeed);

                // Init target position
                var targetPosition = _waypoints[0].wayPoint;

                // Init target rotation
                var sub = targetPosition - _transform.position;
                // Zeroing the height difference limits the turn to yaw, so the animal does not
                // tilt toward higher or lower waypoints.
                sub.y = 0;
                var rotation = Quaternion.LookRotation(sub);
                _newRotation = rotation;
                _isRotate = true;

                // Move object
                _transform.position = Vector3.MoveTowards(_transform.position, targetPosition, _currentSpeed * Time.deltaTime);

                // If target very close check on pause and remove first points from sequence points 
                if (Vector3.Distance(_transform.position, targetPosition) < 0.15f)
                {
                    // The pause is read before RemoveAt, because it belongs to the waypoint that
                    // was just reached.
                    if (_waypoints[0].pauseTime > 0)
                    {
                        _isPaused = true;
                        _pauseEndTime = Time.time + _waypoints[0].pauseTime;
                    }

                    // The waypoint is removed even when a pause starts, so movement heads for the
                    // next waypoint after the pause.
                    _waypoints.RemoveAt(0);

                    // If animal move to last waypoint in sequence, then remove animal
                    if (_waypoints.Count < 1)
                    {
                        _isMoving = false;
                        RemoveAnimal();
                    }
                }

                // For smoothness transition between linear and spiral movement
                _deltarotationSpeed = Vector3.Distance(_transform.position, targetPosition) > 1f ? 1 : 2;
            }
        }
        // If animal has pause -> speed = 0
        else if (_isPaused)
        {
            if (_canAnim) _animator.SetFloat(animParName, 0);
            _transform.rotation = Quaternion.identity;


            // A waypoint reached at time 10 with pauseTime 2 resumes movement on the first frame
            // after time 12.
            if (_pauseEndTime - Time.time < 0)
            {
                _isPaused = false;
            }
        }
    }
    #endregion
}
