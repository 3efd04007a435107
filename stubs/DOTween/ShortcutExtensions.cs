// Stand-in for DOTween's shortcuts on transforms: tweens of position, scale and rotation, paths through
// way points, position shakes, and a RectTransform's anchored position. Each tween's target is the
// transform, so it stops when the object is destroyed; DOKill stops a component's tweens.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static Tweener On(Component target, Tweener t)
        {
            t.target = target;
            return t;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        /// <summary>
        /// In this stub the snapping argument of every shortcut here is ignored, so tweened values
        /// are never rounded; in DOTween, passing true snaps them to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return On(target, DOTween.To(() => target.position, x => target.position = x, endValue, duration));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return On(target, DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOLocalMoveAxis(target, 0, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOLocalMoveAxis(target, 1, endValue, duration);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOLocalMoveAxis(target, 2, endValue, duration);
        }

        private static Tweener DOLocalMoveAxis(Transform target, int axis, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localPosition[axis], x =>
            {
                var p = target.localPosition;
                p[axis] = x;
                target.localPosition = p;
            }, endValue, duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOScaleAxis(target, 0, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOScaleAxis(target, 1, endValue, duration);
        }

        public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
        {
            return DOScaleAxis(target, 2, endValue, duration);
        }

        private static Tweener DOScaleAxis(Transform target, int axis, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localScale[axis], x =>
            {
                var s = target.localScale;
                s[axis] = x;
                target.localScale = s;
            }, endValue, duration));
        }

        // Fast turns each angle the short way round, FastBeyond360 turns through the whole difference, and
        // the Add modes turn by endValue about the world or local axes.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero, to = Vector3.zero;
            Quaternion start = Quaternion.identity;
            return On(target, DOTween.Add(new Tweener(duration, () =>
            {
                start = target.localRotation;
                from = target.localEulerAngles;
                to = endValue;
                if (mode == RotateMode.Fast)
                    to = new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y), from.z + Mathf.DeltaAngle(from.z, to.z));
            }, e =>
            {
                if (mode == RotateMode.WorldAxisAdd) target.localRotation = Quaternion.Euler(endValue * e) * start;
                else if (mode == RotateMode.LocalAxisAdd) target.localRotation = start * Quaternion.Euler(endValue * e);
                else target.localEulerAngles = Vector3.LerpUnclamped(from, to, e);
            })));
        }

        /// <summary>
        /// In this stub pathMode and gizmoColor have no effect; in DOTween, pathMode decides how
        /// the object is oriented along the path, and gizmoColor colours the path drawn as a gizmo
        /// in the editor.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return DOPath(target, path, duration, pathType, resolution, false);
        }

        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return DOPath(target, path, duration, pathType, resolution, true);
        }

        // The path runs from the transform's position when the tween starts through the way points, at an
        // even speed along its length; a CatmullRom path curves through them.
        private static Tweener DOPath(Transform target, Vector3[] path, float duration, PathType pathType, int resolution, bool local)
        {
            var points = new List<Vector3>();
            var lengths = new List<float>();
            return On(target, DOTween.Add(new Tweener(duration, () =>
            {
                var way = new List<Vector3> { local ? target.localPosition : target.position };
                way.AddRange(path ?? new Vector3[0]);
                points.Clear();
                points.Add(way[0]);
                int steps = pathType == PathType.CatmullRom ? Mathf.Max(1, resolution) : 1;
                for (int i = 0; i < way.Count - 1; i++)
                {
                    var p0 = way[Mathf.Max(i - 1, 0)];
                    var p1 = way[i];
                    var p2 = way[i + 1];
                    var p3 = way[Mathf.Min(i + 2, way.Count - 1)];
                    for (int s = 1; s <= steps; s++) points.Add(CatmullRom(p0, p1, p2, p3, (float)s / steps));
                }
                lengths.Clear();
                lengths.Add(0f);
                for (int i = 1; i < points.Count; i++) lengths.Add(lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]));
            }, e =>
            {
                var p = PointAt(points, lengths, e);
                if (local) target.localPosition = p;
                else target.position = p;
            })));
        }

        private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }

        private static Vector3 PointAt(List<Vector3> points, List<float> lengths, float e)
        {
            float total = lengths[lengths.Count - 1];
            if (points.Count == 1 || total <= 0f) return points[points.Count - 1];
            float d = Mathf.Clamp01(e) * total;
            int i = 1;
            while (i < lengths.Count - 1 && lengths[i] < d) i++;
            float segment = lengths[i] - lengths[i - 1];
            return Vector3.Lerp(points[i - 1], points[i], segment > 0f ? (d - lengths[i - 1]) / segment : 1f);
        }

        // The transform shakes about its start position, vibrato times a second, less as it ends, and
        // comes back to where it was.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            var offsets = new List<Vector3>();
            Vector3 start = Vector3.zero;
            var t = On(target, DOTween.Add(new Tweener(duration, () =>
            {
                start = target.localPosition;
                int n = Mathf.Max(2, Mathf.RoundToInt(vibrato * duration));
                offsets.Clear();
                for (int i = 0; i < n; i++)
                {
                    float fade = fadeOut ? 1f - (float)i / n : 1f;
                    // The randomness argument is ignored here, since each offset is just a random
                    // point inside a sphere of radius strength; in DOTween, randomness limits how
                    // far, in degrees, each shake's direction may turn.
                    offsets.Add(Random.insideUnitSphere * strength * fade);
                }
                offsets.Add(Vector3.zero);
            }, e =>
            {
                float f = Mathf.Clamp01(e) * (offsets.Count - 1);
                int i = Mathf.Min((int)f, offsets.Count - 2);
                target.localPosition = start + Vector3.Lerp(offsets[i], offsets[i + 1], f - i);
            })));
            t.ease = Ease.Linear;
            return t;
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return On(target, DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return On(target, DOTween.To(() => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration));
        }
    }
}
