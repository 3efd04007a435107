/*
 * The SDK's value-less promise. Resolve runs the Done callbacks in the order they were given; a
 * callback given after that runs at once. Only the first Resolve counts.
 */
using System;

namespace BackOfficeSDK
{
    internal class Promise : IPromise
    {
        private bool _isResolved;
        private Action _onResolved;

        public void Resolve()
        {
            if (_isResolved)
                return;

            _isResolved = true;
            var callbacks = _onResolved;
            _onResolved = null;
            callbacks?.Invoke();
        }

        public void Done(Action onResolved)
        {
            if (_isResolved)
                onResolved();
            else
                _onResolved += onResolved;
        }
    }
}
