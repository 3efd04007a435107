/*
 * Animates a collected coin flying to a target point and returns how long that takes. First it
 * bursts a short way in a random direction while growing from StartScale to UpScale. Then it moves
 * in a straight line to the target while scaling to EndScale, and finally runs the optional
 * callback.
 */
using System;
using DG.Tweening;
using Match3Engine;
using UnityEngine;

namespace Match3Engine
{
    public sealed class CollectCoinFlyAnimation : FlyAnimation
    {
        public float MinDuration = 0.5f;
        public float MaxDuration = 1f;
        public float FlySpeed = 8;
        public float PunchScale = 2;
        public float StartScale = 0.2f;
        public float UpScale = 0.5f;
        public float EndScale = 0.9f;
        public float PunchDuration = 0.4f;

        public override float FlyTo(Vector3 pos, Action endCallback = null)
        {
            var t = transform;

            // Flight time is distance over FlySpeed times a random 0.8–1 factor, then clamped. For
            // example, distance 12 at speed 8 gives 1.5, times 0.9 is 1.35, which clamps to 1.
            var duration = Vector3.Distance(t.position, pos) / FlySpeed * UnityEngine.Random.Range(0.8f, 1f);
            duration = Mathf.Clamp(duration, MinDuration, MaxDuration);

            // Burst offset is the down vector turned by a random whole angle from 0 to 359, scaled
            // by PunchScale.
            var punchVec = Utils.Rotate2DVec(Vector3.down, UnityEngine.Random.Range(0, 360)) * PunchScale;

            t.localScale = Vector3.one * StartScale;

            var seq = DOTween.Sequence();
            var punchTween = t.DOMove(t.position + punchVec, PunchDuration).SetEase(Ease.OutCirc);
            var punchScaleTween = t.DOScale(UpScale, PunchDuration).SetEase(Ease.OutCirc);

            var flyTween = t.DOMove(pos, duration).SetEase(Ease.Linear);
            var flyScaleTween = t.DOScale(EndScale, duration).SetEase(Ease.Linear);

            // Append starts a step after the previous one and Join runs it alongside, so the burst
            // finishes before the flight begins.
            seq.Append(punchTween);
            seq.Join(punchScaleTween);
            seq.Append(flyTween);
            seq.Join(flyScaleTween);
            seq.AppendCallback(() => { EventHelper.SafeCall(endCallback); });

            // Total equals PunchDuration plus flight time, e.g. 0.4 + 1 = 1.4.
            return seq.Duration(true);
        }
    }
}
