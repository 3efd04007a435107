/*
 * Wanders a transform endlessly between random local points, chaining a new DOTween move each time
 * the previous one completes. The target is this transform or its first child.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class TweenBouncer : MonoBehaviour
{
    [SerializeField] private float _minDuration;
    [SerializeField] private float _maxDuration;
    [SerializeField] private float _maxDelta;
    [SerializeField] private float _minSpeed;
    [SerializeField] private float _maxSpeed;
    [SerializeField] private bool _moveChild;
    [SerializeField] private bool _useSpeed;

    private Transform _target;
    private Tween _tween;

    private void Awake()
    {
        // With _moveChild set, the object must have at least one child.
        _target = !_moveChild ? transform : transform.GetChild(0);
    }

    private void Start()
    {
        RestartTweener();
    }

    public void RestartTweener()
    {
        // Killing the old tween ensures only one move drives the target when this is called
        // externally.
        if (_tween != null)
        {
            _tween.Kill();
        }

        var nextPos = GetRandomPosition();
        var duration = !_useSpeed ? GetRandomDuration() : GetRandomDuration(nextPos);
        _tween = _target.DOLocalMove(nextPos, duration).OnComplete(RestartTweener);
    }

    private Vector3 GetRandomPosition()
    {
        // Each axis ranges over ±_maxDelta around the local origin, not around the current
        // position. Z is always zero.
        return new Vector2(UnityEngine.Random.Range(-_maxDelta, _maxDelta), UnityEngine.Random.Range(-_maxDelta, _maxDelta));
    }

    private float GetRandomDuration(Vector2 v2)
    {
        var distance = Vector2.Distance(v2, _target.localPosition);
        var speed = UnityEngine.Random.Range(_minSpeed, _maxSpeed);
        // For a distance of 3 units at speed 2, the move lasts 1.5 seconds.
        return distance / speed;
    }

    private float GetRandomDuration()
    {
        return UnityEngine.Random.Range(_minDuration, _maxDuration);
    }
}
