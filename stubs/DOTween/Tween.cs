// Stand-in for DOTween's Tween and Tweener: a tween runs over the player's frames (see DOTween.Step),
// after its delay takes its start value, moves through its eased progress for its loops, and calls its
// start, update and complete callbacks. A tween whose target object is destroyed stops.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public object target;

        internal object id;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal Func<float, float> customEase;
        internal bool autoKill = true;
        internal bool unscaledTime;
        internal bool playing = true;
        internal bool nested;
        internal float sequenceStart;
        internal bool started;
        internal TweenCallback onStart;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        private float _elapsed;
        private bool _complete;

        // While above zero, the callbacks of tweens nested in a sequence are not called (Complete without callbacks).
        internal static int muted;

        // A tween is active from its making until it is killed; a copy of it (made when an object that holds
        // it is instantiated) never is.
        internal bool active
        {
            get { return DOTween.Live.Contains(this); }
        }

        internal virtual void Deactivate()
        {
            DOTween.Live.Remove(this);
            playing = false;
        }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        internal bool TargetDestroyed
        {
            get
            {
                var o = target as UnityEngine.Object;
                return !ReferenceEquals(o, null) && o == null;
            }
        }

        // Takes the start values, once, when the tween first begins after its delay.
        internal virtual void Startup() { }

        // Shows the tween at the eased progress e (0 = start, 1 = end) of the given loop.
        internal abstract void Render(float e, int loop);

        // Puts the tween back at its start values.
        internal virtual void Rewind() { Render(0f, 0); }

        internal float Eased(float p)
        {
            if (customEase != null) return customEase(p);
            return EaseCurves.Evaluate(ease, p);
        }

        internal void Fire(TweenCallback callback)
        {
            if (callback == null || !active || nested && muted > 0) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // Moves the tween to the given time since its (re)start, delay included.
        internal void Goto(float elapsed)
        {
            float full = FullDuration;
            _elapsed = Math.Min(elapsed, full);
            float t = _elapsed - delay;
            if (t < 0f)
            {
                if (started) Render(0f, 0);
                _complete = false;
                return;
            }
            bool done = loops >= 0 && (t >= duration * loops || _elapsed >= full);
            if (done && _complete) return;
            if (!started)
            {
                started = true;
                Startup();
                Fire(onStart);
                if (!active) return;
            }
            int loop = 0;
            float p = 1f;
            if (done) loop = Math.Max(0, loops - 1);
            else if (duration > 0f)
            {
                loop = (int)(t / duration);
                p = (t - loop * duration) / duration;
            }
            if (loopType == LoopType.Yoyo && (loop & 1) == 1) p = 1f - p;
            Render(Eased(p), loop);
            Fire(onUpdate);
            _complete = done;
            if (done) Fire(onComplete);
        }

        internal void Advance(float dt)
        {
            Goto(_elapsed + dt);
            if (loops >= 0 && _elapsed >= FullDuration && active && playing)
            {
                playing = false;
                if (autoKill) Kill();
            }
        }

        public void Kill(bool complete = false)
        {
            if (!active || nested) return;
            if (complete) Complete();
            Deactivate();
        }

        public void Complete() { Complete(false); }

        public void Complete(bool withCallbacks)
        {
            if (!active || nested) return;
            int keptLoops = loops;
            if (loops < 0) loops = 1;
            if (!withCallbacks) muted++;
            try
            {
                Goto(FullDuration);
            }
            finally
            {
                if (!withCallbacks) muted--;
                loops = keptLoops;
            }
            playing = false;
            if (autoKill) Kill();
        }

        public void Restart(bool includeDelay = true)
        {
            if (!active || nested) return;
            if (started) Rewind();
            _complete = false;
            _elapsed = includeDelay ? 0f : delay;
            playing = true;
        }

        public bool IsActive() { return active; }

        public bool IsPlaying() { return active && playing; }

        public bool IsComplete() { return _complete; }

        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops) return duration;
            return loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        public float ElapsedPercentage(bool includeLoops = true)
        {
            float t = Math.Max(0f, _elapsed - delay);
            if (_complete || duration <= 0f) return _complete || started ? 1f : 0f;
            if (includeLoops && loops > 0) return Mathf.Clamp01(t / (duration * loops));
            return t % duration / duration;
        }
    }

    public class Tweener : Tween
    {
        private readonly Action _startup;
        private readonly Action<float> _render;

        internal Tweener(float duration, Action startup, Action<float> render)
        {
            this.duration = Math.Max(0f, duration);
            _startup = startup;
            _render = render;
        }

        internal override void Startup()
        {
            if (_startup != null) _startup();
        }

        internal override void Render(float e, int loop)
        {
            if (_render != null && !TargetDestroyed) _render(e);
        }
    }
}
