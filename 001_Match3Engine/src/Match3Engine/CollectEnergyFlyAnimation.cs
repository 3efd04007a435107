/*
 * Animates collected energy along one curved path to a target, then fades it out. The path goes
 * through the start, a small sideways offset and the target, while the scale grows in two stages.
 * A scheduled call disables the sprite and stops the particles once the sequence has had time to
 * end. FlyTo re-enables the sprite each time, so the object can be reused.
 */
using System;
using DG.Tweening;
using Match3Engine;
using UnityEngine;

namespace Match3Engine
{
    public sealed class CollectEnergyFlyAnimation : FlyAnimation
    {
        public new SpriteRenderer renderer;
        public ParticleSystem mainPs;
        public float MinDuration = 0.5f;
        public float MaxDuration = 1f;
        public float FlySpeed = 8;
        public float PunchScale = 2;
        public float StartScale = 0.2f;
        public float UpScale = 0.5f;
        public float EndScale = 0.9f;
        public float PunchDuration = 0.4f;
        public float HideDuration = 0.1f;
        public AnimationCurve FlyCurveX;
        public AnimationCurve FlyCurveY;

        public override float FlyTo(Vector3 pos, Action endCallback = null)
        {
            var t = transform;

            var duration = Vector3.Distance(t.position, pos) / FlySpeed * UnityEngine.Random.Range(0.8f, 1f);
            duration = Mathf.Clamp(duration, MinDuration, MaxDuration);

            // The offset is the right vector turned by a random angle from -20 to 19, so the curve
            // bulges roughly sideways.
            var punchVec = Utils.Rotate2DVec(Vector3.right, UnityEngine.Random.Range(-20, 20)) * PunchScale;

            renderer.enabled = true;
            t.localScale = Vector3.one * StartScale;

            var seq = DOTween.Sequence();
            
            var punchScaleTween = t.DOScale(UpScale, PunchDuration).SetEase(Ease.OutCirc);

            var flyScaleTween = t.DOScale(EndScale, duration).SetEase(Ease.Linear);
            var hideScaleTween = t.DOScale(EndScale, HideDuration).SetEase(Ease.Linear);
            var hideColorTween = renderer.DOColor(Constants.TRANSPARENT_COLOR, HideDuration).SetEase(Ease.Linear);

            Vector3[] vectors = new[] {t.position, t.position + punchVec, pos};
            // One Catmull-Rom path covers both the burst and the flight, so its time is
            // PunchDuration plus flight time.
            var flyPathTween = t.DOPath(vectors, PunchDuration + duration, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(FlyCurveX);

            seq.Append(flyPathTween);
            seq.Join(punchScaleTween);
            // Inserted at PunchDuration, this scale step starts as the burst scale ends, while the
            // path keeps running.
            seq.Insert(PunchDuration, flyScaleTween);
            // The fade and final scale run only after the path has reached the target.
            seq.Append(hideScaleTween);
            seq.Join(hideColorTween);
            seq.PrependInterval(0.1f);
            seq.OnComplete(() => { if (endCallback != null) endCallback(); });
            // The duration is read after PrependInterval, so the delay is included. For example,
            // 0.1 + 0.4 + 1 + 0.1 gives 1.6 s.
            Invoke("HideSprite", seq.Duration(true));

            return seq.Duration(true);
        }

        void HideSprite()
        {
            renderer.enabled = false;
            mainPs.Stop();
        }
    }
}
