// Stand-in for DOTween's Sequence: a tween made of other tweens, callbacks and intervals placed on its
// own time line. The nested tweens are run by the sequence (not on their own): each starts when the
// sequence reaches its place, and a callback is called when the sequence passes its time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> _tweens = new List<Tween>();
        private readonly List<KeyValuePair<float, TweenCallback>> _callbacks = new List<KeyValuePair<float, TweenCallback>>();
        private float _lastStart;
        private float _position = -1f;
        private int _loop;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(_lastStart, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            // This stub skips a null, inactive or already nested tween without a message, and it
            // still adds tweens to a sequence that has started; DOTween logs a warning in these
            // cases and refuses to add to a sequence once it has started.
            if (t == null || t.nested || !t.active) return this;
            t.nested = true;
            DOTween.Active.Remove(t);
            if (t.loops < 0) t.loops = 1;
            t.sequenceStart = atPosition;
            _tweens.Add(t);
            _lastStart = atPosition;
            duration = Mathf.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            _lastStart = duration;
            _callbacks.Add(new KeyValuePair<float, TweenCallback>(duration, callback));
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            _lastStart = duration;
            duration += interval;
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            foreach (var t in _tweens) t.sequenceStart += interval;
            for (int i = 0; i < _callbacks.Count; i++)
                _callbacks[i] = new KeyValuePair<float, TweenCallback>(_callbacks[i].Key + interval, _callbacks[i].Value);
            duration += interval;
            _lastStart = 0f;
            return this;
        }

        internal override void Deactivate()
        {
            base.Deactivate();
            foreach (var t in _tweens) t.Deactivate();
        }

        internal override void Render(float e, int loop)
        {
            float position = Mathf.Clamp(e * duration, 0f, duration);
            if (loop != _loop)
            {
                bool wasBackwards = loopType == LoopType.Yoyo && (_loop & 1) == 1;
                MoveTo(wasBackwards ? 0f : duration);
                if (loopType == LoopType.Restart) Rewind();
                _loop = loop;
            }
            MoveTo(position);
        }

        internal override void Rewind()
        {
            MoveTo(0f);
            _position = -1f;
            _loop = 0;
        }

        private void MoveTo(float position)
        {
            if (position >= _position)
            {
                foreach (var t in _tweens.ToArray())
                {
                    float local = position - t.sequenceStart;
                    if (local >= t.delay && t.active) t.Goto(local);
                }
                foreach (var c in _callbacks.ToArray())
                {
                    if (c.Key > _position && c.Key <= position && muted == 0) Fire(c.Value);
                }
            }
            else
            {
                for (int i = _tweens.Count - 1; i >= 0; i--)
                {
                    var t = _tweens[i];
                    if (t.started && t.active) t.Goto(position - t.sequenceStart);
                }
            }
            _position = position;
        }
    }
}
