/*
 * The SDK's promise of a value. Resolve hands the value to the Done callbacks in the order they were
 * given, Reject runs the Rejected callbacks instead; a callback given after that runs at once. Only
 * the first Resolve or Reject counts, so a late answer after a cancel is dropped.
 */
using System;

namespace BackOfficeSDK
{
    internal class Promise<T> : IPromise<T>
    {
        private bool _isResolved;
        private bool _isRejected;
        private T _value;
        private Action<T> _onResolved;
        private Action _onRejected;

        public void Resolve(T value)
        {
            if (_isResolved || _isRejected)
                return;

            _isResolved = true;
            _value = value;
            var callbacks = _onResolved;
            _onResolved = null;
            _onRejected = null;
            callbacks?.Invoke(value);
        }

        public void Reject()
        {
            if (_isResolved || _isRejected)
                return;

            _isRejected = true;
            var callbacks = _onRejected;
            _onResolved = null;
            _onRejected = null;
            callbacks?.Invoke();
        }

        public void Done(Action<T> onResolved)
        {
            if (_isResolved)
                onResolved(_value);
            else if (!_isRejected)
                _onResolved += onResolved;
        }

        public void Done(Action onResolved)
        {
            Done(_ => onResolved());
        }

        public void Rejected(Action onRejected)
        {
            if (_isRejected)
                onRejected();
            else if (!_isResolved)
                _onRejected += onRejected;
        }
    }
}
