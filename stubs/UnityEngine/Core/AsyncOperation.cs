// Stand-in for the Unity engine's AsyncOperation: work that finishes over later frames (a scene load, an
// asset load, a web request). Coroutines can yield it; completed is raised when it is done.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> _completed;
        private bool _isDone;

        public bool isDone { get { return _isDone; } }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;

        public int priority { get; set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (_isDone) value(this);
                else _completed += value;
            }
            remove { _completed -= value; }
        }

        protected internal void Complete()
        {
            if (_isDone) return;
            progress = 1f;
            _isDone = true;
            var c = _completed;
            _completed = null;
            if (c != null) c(this);
        }
    }
}
