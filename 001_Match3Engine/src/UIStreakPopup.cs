/*
 * Streak popup that caches the event's streak part at Init and plays the Spine animation listed
 * for the current pack index.
 */
using Spine.Unity;
using UnityEngine;

public class UIStreakPopup : UIEventWindow
{
    [SerializeField]
    private SkeletonGraphic _skeletonGraphic;

    [SerializeField, SpineAnimation]
    private string[] _animations;

    [SerializeField]
    private bool _loopAnimation;

    [SerializeField]
    private float _spineAnimDelay;

    protected StreakEventPart _streakEventPart;

    public override void Init(SpecialEventItem specialEvent)
    {
        base.Init(specialEvent);
        _streakEventPart = specialEvent.GetPart<StreakEventPart>();     
    }

    public void PlaySpineAnimation()
    {
        // The pack index selects the animation name; the returned duration is not used here.
        PlaySpineAnimation(_animations[_streakEventPart.GetPackIndex()], _loopAnimation);       
    }

    private float PlaySpineAnimation(string animationName, bool loop)
    {
        // Returns the animation's duration, or 1 when the skeleton has no animation by that name,
        // in which case nothing is set. Animations play on track 0.
        var currentState = _skeletonGraphic.SkeletonData.FindAnimation(animationName);
        if (currentState != null)
        {
            _skeletonGraphic.AnimationState.SetAnimation(0, animationName, loop);
            return currentState.duration;
        }
        return 1;
    }
}
