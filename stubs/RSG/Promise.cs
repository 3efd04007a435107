// Stand-in for RSG's promises: a Promise is resolved or rejected once; Done registers what to do then
// (at once if it is settled already), and Sequence runs promise-making functions one after another.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RSG
{
    public interface IPromise
    {
        void Done(Action onResolved);

        void Done(Action onResolved, Action<Exception> onRejected);
    }

    public class Promise : IPromise
    {
        private enum State
        {
            Pending,
            Resolved,
            Rejected
        }

        private State _state;
        private Exception _error;
        private List<Action> _resolved = new List<Action>();
        private List<Action<Exception>> _rejected = new List<Action<Exception>>();

        public void Resolve()
        {
            if (_state != State.Pending) throw new InvalidOperationException("The promise is already settled.");
            _state = State.Resolved;
            var handlers = _resolved;
            Clear();
            // Handlers are called directly, so an exception one throws escapes Resolve; RSG
            // catches a handler's exception and routes it to a rejection.
            foreach (var h in handlers) h();
        }

        public void Reject(Exception ex)
        {
            if (_state != State.Pending) throw new InvalidOperationException("The promise is already settled.");
            _state = State.Rejected;
            _error = ex;
            var handlers = _rejected;
            Clear();
            foreach (var h in handlers) h(ex);
        }

        private void Clear()
        {
            _resolved = new List<Action>();
            _rejected = new List<Action<Exception>>();
        }

        public void Done(Action onResolved)
        {
            // An unhandled rejection is only written to Unity's log here; RSG's Done passes it on
            // to the Promise.UnhandledException event.
            Done(onResolved, e => Debug.LogException(e));
        }

        public void Done(Action onResolved, Action<Exception> onRejected)
        {
            if (_state == State.Resolved) onResolved();
            else if (_state == State.Rejected) onRejected(_error);
            else
            {
                _resolved.Add(onResolved);
                _rejected.Add(onRejected);
            }
        }

        // Runs each function after the promise of the one before resolves; resolves after the last.
        public static IPromise Sequence(IEnumerable<Func<IPromise>> fns)
        {
            var result = new Promise();
            var e = fns.GetEnumerator();
            Action next = null;
            next = () =>
            {
                if (!e.MoveNext())
                {
                    result.Resolve();
                    return;
                }
                e.Current().Done(next, result.Reject);
            };
            next();
            return result;
        }
    }
}
