/*
 * Plays the configured Spine animations in order on track 0, over and over, while the object is
 * enabled. It waits for each animation's duration before starting the next. The coroutine starts
 * in OnEnable and stops in OnDisable.
 */
using System.Collections;
using Spine.Unity;
using UnityEngine;

public class SpineConveyorAnimationController : MonoBehaviour
{
    [SerializeField, SpineAnimation] private string[] _animations;
    [SerializeField] private SkeletonGraphic _spine; 
    
    private Coroutine _conveyorRoutine;

    private void OnEnable()
    {
       _conveyorRoutine = StartCoroutine(Idle());
    }
    
    private void OnDisable()
    {
        StopCoroutine(_conveyorRoutine);
    }

    private IEnumerator Idle()
    {
        while (true)
        {
            if (0 < _animations.Length)
            {
                for (int i = 0; i < _animations.Length; i++)
                {
                    var animationName = _animations[i];
                    var duration = PlayAnim(animationName);
                    yield return new WaitForSeconds(duration);
                }   
            }
            else
            {
                // With an empty list, yielding one frame keeps the endless loop from blocking.
                yield return null;
            }
        }
    }
    
    private float PlayAnim(string animName)
    {
        if (_spine.SkeletonData != null)
        {
            var animation = _spine.SkeletonData.FindAnimation(animName);
            if (animation != null)
            {
                _spine.AnimationState.SetAnimation(0, animName, false);
                return animation.duration;
            }
        }

        // A missing skeleton or animation returns 0, so the loop moves on to the next name after a
        // zero-second wait.
        return 0;
    }
}
