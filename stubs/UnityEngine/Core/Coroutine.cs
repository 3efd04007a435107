// Stand-in for the Unity engine's Coroutine: an IEnumerator stepped over the player's frames. It starts at
// once, waits on what it yields (null, WaitForSeconds, WaitForEndOfFrame, a custom yield instruction,
// another coroutine, an AsyncOperation) and runs a yielded IEnumerator nested, to its end.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private readonly MonoBehaviour _owner;
        private int _waitFrame = -1;
        private float _waitUntilTime = -1f;
        private Coroutine _waitCoroutine;
        private AsyncOperation _waitOperation;
        internal bool endOfFrame;
        internal bool done;
        internal readonly IEnumerator Root;
        internal readonly string MethodName;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            Root = routine;
            _stack.Push(routine);
            MethodName = MethodNameOf(routine);
        }

        private static string MethodNameOf(IEnumerator routine)
        {
            // A compiler-made iterator is named like <Method>d__3.
            string n = routine.GetType().Name;
            int close = n.IndexOf('>');
            return n.StartsWith("<") && close > 1 ? n.Substring(1, close - 1) : n;
        }

        internal void Stop()
        {
            done = true;
            _owner.coroutines.Remove(this);
        }

        internal bool Ready
        {
            get
            {
                if (done || endOfFrame) return false;
                if (_waitFrame >= Time.frameCount) return false;
                if (_waitUntilTime >= 0f && Time.time < _waitUntilTime) return false;
                if (_waitCoroutine != null && !_waitCoroutine.done) return false;
                if (_waitOperation != null && !_waitOperation.isDone) return false;
                return true;
            }
        }

        internal void Step()
        {
            _waitFrame = -1;
            _waitUntilTime = -1f;
            _waitCoroutine = null;
            _waitOperation = null;
            endOfFrame = false;
            while (!done)
            {
                var top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    if (_stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    _stack.Push(nested);
                    continue;
                }
                if (y is CustomYieldInstruction custom)
                {
                    if (!custom.keepWaiting) continue;
                    _stack.Push(custom);
                    _waitFrame = Time.frameCount;
                    return;
                }
                if (y is WaitForSeconds wait)
                {
                    _waitUntilTime = Time.time + wait.seconds;
                    _waitFrame = Time.frameCount;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    endOfFrame = true;
                    return;
                }
                if (y is Coroutine other)
                {
                    _waitCoroutine = other;
                    if (!other.done) return;
                    continue;
                }
                if (y is AsyncOperation op)
                {
                    _waitOperation = op;
                    if (!op.isDone) { _waitFrame = Time.frameCount; return; }
                }
                // Any other yielded value, WaitForFixedUpdate included, resumes on the next
                // frame's coroutine pass in this stub, unlike Unity, which resumes a
                // WaitForFixedUpdate after the next physics step.
                _waitFrame = Time.frameCount;
                return;
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }

        public override bool keepWaiting { get { return !_predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitWhile(Func<bool> predicate) { _predicate = predicate; }

        public override bool keepWaiting { get { return _predicate(); } }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float _until = -1f;

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (_until < 0f) _until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < _until) return true;
                _until = -1f;
                return false;
            }
        }
    }
}
