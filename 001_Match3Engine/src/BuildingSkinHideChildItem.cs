/*
 * Drives a color change over ChildHideItem entries. Showing the skin activates the object and
 * tweens a private time value from 0 to duration, passing each step's time and delta to every
 * child's ChangeColor. Hiding resets the children to startColor and deactivates them. OnComplete
 * then sets the object's active state to the last requested value.
 */
using BuildingChildItems;
using DG.Tweening;
using UnityEngine;

public class BuildingSkinHideChildItem : BuildingSkinChildItem
{
    public enum Visible {
        notVisible,
        visible
    }

    public bool dependentWithState = false;
    public Visible alpha;
    public Color startColor;
    public Color endColor;
    public ChildHideItem[] childItems;
    public float duration = 1f;
    public float delayDuration = 1f;
    public Ease ease = Ease.Linear;
    [CustomCurveProperty(easeParamName = nameof(ease))]
    public AnimationCurve easeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    private float time;

    public override void SetSkin(bool value)
    {
        _value = value;
        // childCount is taken from childItems, not from the transform children cached in Start, so
        // every loop here walks childItems.
        childCount = childItems.Length;
        if (_value)
        {
            time = 0f;
            gameObject.SetActive(true);
            // The tween moves the time field itself from 0 to duration over duration seconds; the
            // setter saves the old time before updating it, so each child receives the advance
            // since the previous update.
            tween = DOTween.To(() => time, x =>
            {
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
            SetChildStartColor();
            SetChildsActive(false);
        }
    }

    private void OnTimeChange(float deltaTime)
    {

        for (int i = 0; i < childCount; i++)
        {
            var child = childItems[i];
            child.ChangeColor(time, deltaTime);
        }
    }

    public override void OnComplete()
    {
        gameObject.SetActive(_value);
    }

    private void SetChildStartColor()
    {
        for (int i = 0; i < childCount; i++)
        {
            ChildHideItem child = childItems[i];
            child.SetStartColor();
        }
    }

    private void SetChildEndColor()
    {
        for (int i = 0; i < childCount; i++)
        {
            ChildHideItem child = childItems[i];
            child.SetEndColor();
        }
    }

    private void SetChildsActive(bool state)
    {
        for (int i = 0; i < childCount; i++)
        {
            ChildHideItem child = childItems[i];
            child.SetActive(state);
        }
    }
}
