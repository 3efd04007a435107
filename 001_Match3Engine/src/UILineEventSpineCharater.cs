/*
 * Spine-driven line-event character. Jump picks an event list by the line's jump type (left, right
 * or stay) and fires the events one after another with delays. These events are expected to call
 * the public PlaySequence, HidePlatform and Jump(float). Those three use the line stored by
 * Jump(UILineProgress), so that must run first. AttachToPlatform starts a looping idle animation
 * matching the line's animation type.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class UILineEventSpineCharater : UILineEventCharacter
{
    [System.Serializable]
    public class DelayedUnityEvent
    {
        public UnityEvent unityEvent;
        /// <summary>
        /// Waited before this event's invoke, counted from the previous event. Delays 0.5 and 1
        /// fire the events at 0.5 s and 1.5 s.
        /// </summary>
        public float delay;
    }

    [SerializeField] private Spine.Unity.SkeletonGraphic _spine;
    [Spine.Unity.SpineAnimation] [SerializeField] private string _leftIdle;
    [Spine.Unity.SpineAnimation] [SerializeField] private string _rightIdle;
    [Spine.Unity.SpineAnimation] [SerializeField] private string[] _leftJumpSequence;
    [Spine.Unity.SpineAnimation]
    [SerializeField]
    private string[] _rightJumpSequence;
    [SerializeField] private DelayedUnityEvent[] _leftJumpEvents;
    [SerializeField] private DelayedUnityEvent[] _rightJumpEvents;
    [SerializeField] private DelayedUnityEvent[] _stayEvents;

    private UILineProgress _line;

    public override void AttachToPlatform(UILineProgress line)
    {
        base.AttachToPlatform(line);
        switch (line.CharacterAnimationType)
        {
            case LineEventCharacterAnimationType.Left:
                PlaySpineAnimation(_leftIdle, true);
                break;
            case LineEventCharacterAnimationType.Right:
                PlaySpineAnimation(_rightIdle, true);
                break;
            // Types other than Left and Right keep whatever animation is already playing.
            default:
                break;
        }
    }

    public override void Jump(UILineProgress from)
    {
        _line = from;
        switch (from.CharacterJumpType)
        {
            case LineEventCharacterAnimationType.Left:
                StartCoroutine(RunEvents(_leftJumpEvents));
                break;
            case LineEventCharacterAnimationType.Right:
                StartCoroutine(RunEvents(_rightJumpEvents));
                break;
            case LineEventCharacterAnimationType.Stay:
                StartCoroutine(RunEvents(_stayEvents));
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// There is no sequence for Stay, so nothing plays in that case.
    /// </summary>
    public void PlaySequence()
    {
        switch (_line.CharacterJumpType)
        {
            case LineEventCharacterAnimationType.Left:
                StartCoroutine(PlaySequence(_leftJumpSequence));
                break;
            case LineEventCharacterAnimationType.Right:
                StartCoroutine(PlaySequence(_rightJumpSequence));
                break;
            default:
                break;
        }
    }

    public void HidePlatform(float duration)
    {
        _line.Hide(duration);
    }

    public void Jump(float duration)
    {
        // Moves in world space to the line's jump position, unlike the local placement in
        // AttachToPlatform.
        transform.DOMove(_line.JumpPosition.position, duration);
    }

    /// <summary>
    /// Every animation except the last waits its own duration before the next one starts. The last
    /// one loops. Durations 0.4, 0.6 and 1.0 start the animations at 0 s, 0.4 s and 1.0 s.
    /// </summary>
    private IEnumerator PlaySequence(string[] animations)
    {
        for (int i = 0; i < animations.Length; i++)
        {
            var index = i;
            var time = PlaySpineAnimation(animations[index], index == animations.Length - 1);

            if (index < animations.Length - 1)
            {
                yield return new WaitForSeconds(time);
            }
        }
    }

    private IEnumerator RunEvents(DelayedUnityEvent[] events)
    {
        for (int i = 0; i < events.Length; i++)
        {
            yield return new WaitForSeconds(events[i].delay);
            events[i].unityEvent.Invoke();
        }
    }

    /// <summary>
    /// Plays on track 0, replacing the current animation. A missing skeleton or animation name
    /// plays nothing but still returns 1, so a sequence pauses one second there.
    /// </summary>
    private float PlaySpineAnimation(string animationName, bool loop)
    {
        if (_spine.SkeletonData != null)
        {
            var anim = _spine.SkeletonData.FindAnimation(animationName);
            if (anim != null)
            {
                _spine.AnimationState.SetAnimation(0, animationName, loop);

                return anim.duration;
            }
        }
        return 1;
    }
}
