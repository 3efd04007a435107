/*
 * Moves a transform in a straight line over a fixed time, from where it is at construction to
 * where the target is at construction. The owner must call Move once per frame until IsFinished
 * returns true. The finish callback runs at most once, even when the transform is destroyed
 * mid-move.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Match3Engine
{
    public class Movement
    {
        private readonly Vector3 _posA; //start move position
        private readonly Vector3 _posB; //end move position
        private readonly Transform _tr;
        private readonly float _duration; //move duration time
        private float _progress;

        private bool _isFinished;
        private UnityAction _onFinished;

        public Movement(Transform tr, Transform target, float duration, UnityAction onFinished)
        {
            _posA = tr.position;
            _posB = target.position;
            _tr = tr;
            _duration = duration;
            _onFinished = onFinished;
        }

        public void Move()
        {
            if (_isFinished) return;

            if (_tr==null)
            {
                Finish();
                return;
            }

            // Progress is read before this frame's delta is added, so the first call leaves the
            // object at the start; with a duration of 0.5, it snaps to the end once the summed
            // frame time reaches 0.5.
            _tr.position = Vector3.Lerp(_posA, _posB, _progress / _duration);
            _progress += Time.deltaTime;
            if (_progress >= _duration)
            {
                _tr.position = _posB;
                Finish();
            }
        }

        private void Finish()
        {
            _isFinished = true;
            if (_onFinished != null)
            {
                _onFinished.Invoke();
                _onFinished = null;
            }
        }

        public bool IsFinished()
        {
            return _isFinished;
        }
    }
}
