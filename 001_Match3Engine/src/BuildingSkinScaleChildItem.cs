/*
 * Scales ChildScaleItem entries along a shared timeline. Showing activates the object, resets
 * every child to startScale and tweens a private time from 0 to duration, passing each step's time
 * and delta to every child's Scale. Completion applies the last requested active state and sets
 * every child to endScale. Hiding resets the children to startScale and deactivates them.
 */
using BuildingChildItems;
using DG.Tweening;
using UnityEngine;

public class BuildingSkinScaleChildItem : BuildingSkinChildItem
{
    public float duration;
    public float delay = 0;
    public Ease ease = Ease.Linear;
    [CustomCurveProperty(easeParamName = nameof(ease))]
    public AnimationCurve easeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    public ChildScaleItem[] childItems;

    private float time;

    public override void SetSkin(bool value)
    {
        _value = value;
        childCount = childItems.Length;
        if (_value)
        {
            time = 0f;
            gameObject.SetActive(true);
            // Unlike the move variant, the scales are always reset before playing, so the
            // increments start from startScale.
            SetChildsStartScale();
            tween = DOTween.To(() => time, x =>
            {
                // The previous time is read before the assignment, so the delta passed on is this
                // step's advance; for example, 0.30 to 0.35 gives 0.05.
                var frameTime = time;
                time = x;
                OnTimeChange(time - frameTime);
            }, duration, duration)
            .SetEase(ease, easeCurve)
            .OnComplete(OnComplete)
            .Play();
        }
        else
        {
            SetChildsStartScale();
            SetChildsActive(false);
        }
    }

    public override void OnComplete()
    {
        gameObject.SetActive(_value);
        SetChildsEndScale();
    }

    private void OnTimeChange(float deltaTime)
    {
        for (int i = 0; i < childCount; i++)
        {
            ChildScaleItem child = childItems[i];
            child.Scale(time, deltaTime);
        }
    }

    private void SetChildsStartScale()
    {
        for (int i = 0; i < childCount; i++)
        {
            ChildScaleItem child = childItems[i];
            child.SetStartScale();
        }
    }

    private void SetChildsEndScale()
    {
        for (int i = 0; i < childCount; i++)
        {
            ChildScaleItem child = childItems[i];
            child.SetEndScale();
        }
    }

    private void SetChildsActive(bool state)
    {
        for (int i = 0; i < childCount; i++)
        {
            ChildScaleItem child = childItems[i];
            child.SetActive(state);
        }
    }
}
