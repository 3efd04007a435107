// Stand-in for DOTween's DOTween class: creates tweens of values and sequences, keeps the running ones
// and moves them on each frame (the engine host calls Step after the scripts' Update), and plays,
// restarts or kills tweens by target and id. Also DOVirtual's delayed call.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public static class DOTween
    {
        // The tweens that run on their own (not nested in a sequence), and every tween not yet killed.
        internal static readonly List<Tween> Active = new List<Tween>();
        internal static readonly HashSet<Tween> Live = new HashSet<Tween>();

        public static void Init() { }

        // Called by the engine host when it resets: the tweens made before are dropped.
        internal static void Clear()
        {
            foreach (var t in Active.ToArray()) t.Deactivate();
            Active.Clear();
        }

        // Called by the engine host once a frame, after the scripts' Update.
        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in Active.ToArray())
            {
                if (!t.active || t.nested) continue;
                if (t.TargetDestroyed)
                {
                    t.Deactivate();
                    continue;
                }
                if (!t.playing) continue;
                try
                {
                    t.Advance(t.unscaledTime ? unscaledDeltaTime : deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.Deactivate();
                }
            }
            Active.RemoveAll(t => !t.active || t.nested);
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Active.Add(t);
            Live.Add(t);
            return t;
        }

        internal static Tweener To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T start = default(T);
            return Add(new Tweener(duration, () => start = getter(), e => setter(lerp(start, endValue, e))));
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To(getter, setter, endValue, duration, Mathf.LerpUnclamped);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return To(getter, setter, endValue, duration, (a, b, e) => (int)Math.Round(a + (b - a) * (double)e));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return To(getter, setter, endValue, duration, Vector2.LerpUnclamped);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return To(getter, setter, endValue, duration, Vector3.LerpUnclamped);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return To(getter, setter, endValue, duration, Color.LerpUnclamped);
        }

        // A string tween writes the end text over the start text, one character after another.
        public static Tweener To(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration)
        {
            return To(getter, setter, endValue ?? "", duration, (a, b, e) =>
            {
                int n = Mathf.Clamp(Mathf.RoundToInt(b.Length * e), 0, b.Length);
                a = a ?? "";
                return b.Substring(0, n) + (a.Length > n ? a.Substring(n) : "");
            });
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        // A tween is named by itself, its target or its id.
        private static bool Matches(Tween t, object targetOrId)
        {
            return ReferenceEquals(t, targetOrId) || Equals(t.target, targetOrId) || Equals(t.id, targetOrId);
        }

        public static int Play(object targetOrId)
        {
            int n = 0;
            foreach (var t in Active.ToArray())
            {
                if (!t.active || !Matches(t, targetOrId)) continue;
                t.playing = true;
                n++;
            }
            return n;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in Active.ToArray())
            {
                if (!t.active || !Matches(t, targetOrId)) continue;
                t.Kill(complete);
                n++;
            }
            return n;
        }

        public static int Restart(object target, object id)
        {
            int n = 0;
            foreach (var t in Active.ToArray())
            {
                if (!t.active || !Equals(t.target, target) || !Equals(t.id, id)) continue;
                t.Restart();
                n++;
            }
            return n;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var t = DOTween.Add(new Tweener(delay, null, null));
            t.ease = Ease.Linear;
            t.unscaledTime = ignoreTimeScale;
            t.onComplete = callback;
            return t;
        }
    }
}
