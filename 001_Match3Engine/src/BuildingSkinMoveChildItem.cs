/*
 * Slides ChildMoveItem entries along a shared timeline. Showing activates the object and tweens a
 * private time from 0 to duration, passing each step's time and delta to every child's Move.
 * Completion applies the last requested active state and places every child at endPosition. Hiding
 * returns the children to startPosition and deactivates them.
 */
using BuildingChildItems;
using DG.Tweening;
using UnityEngine;

public class BuildingSkinMoveChildItem : BuildingSkinChildItem
{
    public float duration;
    public float delay = 0;
    public Ease ease;
    public MovementType movementType;
    [CustomCurveProperty(easeParamName = nameof(ease))]
    public AnimationCurve easeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    public ChildMoveItem[] childItems;
    private float time;

    public override void SetSkin(bool value)
    {
        _value = value;
        childCount = childItems.Length;
        if (_value)
        {
            time = 0f;
            gameObject.SetActive(true);
            // Only the Out movement type rewinds the children to startPosition before playing;
            // other types start from wherever the children currently are.
            if (movementType == MovementType.Out)
            {
                SetChildsStartPosition();
            }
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
            SetChildsStartPosition();
            SetChildsActive(false);
        }
    }

    public override void OnComplete()
    {
        gameObject.SetActive(_value);
        // This also runs when a caller completes the tween early, so the children jump straight to
        // endPosition.
        SetChildsEndPosition();
    }

    private void OnTimeChange(float deltaTime)
    {

        for (int i = 0; i < childCount; i++)
        {
            var child = childItems[i];
            child.Move(time, deltaTime);
        }
    }

    private void SetChildsStartPosition()
    {
        for (int i = 0; i < childCount; i++)
        {
            ChildMoveItem child = childItems[i];
            child.SetStartPosition();
        }
    }

    private void SetChildsEndPosition()
    {
        for (int i = 0; i < childCount; i++)
        {
            ChildMoveItem child = childItems[i];
            child.SetEndPosition();
        }
    }

    private void SetChildsActive(bool state)
    {
        for (int i = 0; i < childCount; i++)
        {
            ChildMoveItem child = childItems[i];
            child.SetActive(state);
        }
    }
}
