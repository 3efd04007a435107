// Stand-in for the Unity engine's legacy Animation, AnimationState and AnimationClip: the component
// keeps its clips and their states and plays nothing. A played state runs on game time at its speed
// and counts as finished after its clip's length, unless it loops; a queued one starts then.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> _states = new List<AnimationState>();
        private readonly List<AnimationState> _queue = new List<AnimationState>();
        private AnimationClip _clip;

        public AnimationClip clip
        {
            get { return _clip; }
            set
            {
                _clip = value;
                if (value != null && GetState(value.name) == null) _states.Add(new AnimationState(value, value.name));
            }
        }

        public bool playAutomatically { get; set; } = true;

        public AnimationState this[string name] { get { return GetState(name); } }

        public AnimationClip GetClip(string name)
        {
            var s = GetState(name);
            return s != null ? s.clip : null;
        }

        private AnimationState GetState(string name)
        {
            foreach (var s in _states)
                if (s.name == name) return s;
            return null;
        }

        public bool isPlaying
        {
            get
            {
                Advance();
                foreach (var s in _states)
                    if (s.Playing) return true;
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            Advance();
            var s = GetState(name);
            return s != null && s.Playing;
        }

        public bool Play()
        {
            return _clip != null && Play(_clip.name);
        }

        public bool Play(string animation)
        {
            var state = GetState(animation);
            if (state == null) return false;
            _queue.Clear();
            foreach (var s in _states)
                if (s != state) s.Halt();
            state.Start();
            return true;
        }

        public AnimationState PlayQueued(string animation)
        {
            var state = GetState(animation);
            if (state == null) return null;
            if (isPlaying) _queue.Add(state);
            else Play(animation);
            return state;
        }

        // Starts the next queued state once nothing plays.
        private void Advance()
        {
            // A queued state starts only when isPlaying or IsPlaying is read, and its time counts
            // from zero from that moment. Unity starts it as soon as the others finish, checking
            // each frame.
            while (_queue.Count > 0)
            {
                foreach (var s in _states)
                    if (s.Playing) return;
                var next = _queue[0];
                _queue.RemoveAt(0);
                next.Start();
            }
        }

        public void Stop()
        {
            _queue.Clear();
            foreach (var s in _states) s.Halt();
        }

        public void Rewind()
        {
            foreach (var s in _states) s.time = 0f;
        }

        /// <summary>
        /// Does nothing here, whereas Unity's Sample applies the enabled states' poses at their
        /// current times to the object.
        /// </summary>
        public void Sample() { }

        public IEnumerator GetEnumerator() { return _states.ToArray().GetEnumerator(); }
    }

    public class AnimationState
    {
        private float _time;
        private float _stamp;
        private float _speed = 1f;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public static implicit operator bool(AnimationState state) { return !ReferenceEquals(state, null); }

        public AnimationClip clip { get; }

        public string name { get; set; }

        public bool enabled { get; set; }

        public float length { get { return clip != null ? clip.length : 0f; } }

        public float speed
        {
            get { return _speed; }
            set
            {
                _time = time;
                _stamp = Time.time;
                _speed = value;
            }
        }

        public float time
        {
            get { return enabled ? _time + (Time.time - _stamp) * _speed : _time; }
            set
            {
                _time = value;
                _stamp = Time.time;
            }
        }

        internal bool Playing
        {
            get
            {
                if (!enabled) return false;
                var wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
                if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever) return true;
                float t = time;
                return _speed >= 0f ? t < length : t > 0f;
            }
        }

        internal void Start()
        {
            time = 0f;
            enabled = true;
        }

        internal void Halt()
        {
            enabled = false;
            time = 0f;
        }
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }

        public float averageDuration { get { return length; } }

        public WrapMode wrapMode { get; set; }

        /// <summary>
        /// An empty body: Unity's SampleAnimation poses the given object as the clip is at the
        /// given time, and here nothing changes.
        /// </summary>
        public void SampleAnimation(GameObject go, float time) { }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }
}
