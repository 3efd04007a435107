/*
 * Shows or hides named objects on an animated character as Animator states are entered and left.
 * Each ObjectActivationData entry picks the moment it fires. ProcessObjects filters the list by
 * that moment, then either applies each entry at once or schedules it through InvokeHelper after a
 * delay. OnStateActivation looks up the activator and controller components on the animator's
 * object on first use and caches them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CharacterSystem;
using UnityEngine;

public class CallEventMult : StateMachineBehaviour
{
    [SerializeField]
    public List<ObjectActivationData> ObjectActivationList = new List<ObjectActivationData>();
    private CharacterAnimatorController animController;
    private AnimationObjectsActivator animObjActivator;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ProcessObjects(StateTransitionType.OnStateEnter, animator, stateInfo);
        // End-of-animation entries are scheduled at state entry, because stateInfo already gives
        // the clip length there.
        ProcessObjects(StateTransitionType.OnAnimationEnd, animator, stateInfo);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ProcessObjects(StateTransitionType.OnStateExit, animator, stateInfo);
    }

    private void ProcessObjects(StateTransitionType type, Animator animator, AnimatorStateInfo stateInfo)
    {
        // The list is filtered again on each call, so edits made in the inspector take effect on
        // the next transition.
        var sortedDataList = ObjectActivationList.Where(x => x.StateTransitionType == type).ToList();

        switch (type)
        {
            case StateTransitionType.OnAnimationEnd:
                for (int i = 0; i < sortedDataList.Count; i++)
                {
                    // Without an InvokeHelper instance, these entries are applied right away at
                    // state entry, ignoring both clip length and delay.
                    if (InvokeHelper.HasInstance)
                    {
                        // This copies the loop index so the lambda uses this iteration's value,
                        // not i after the loop ends.
                        var temp = i;
                        var castedTime = stateInfo.length;
                        // For example, a 2 s clip with Delay 0.5 fires 2.5 s after the state is
                        // entered.
                        InvokeHelper.Invoke(() => OnStateActivation(animator, sortedDataList[temp].AnimationObjectName, sortedDataList[temp].Activate), sortedDataList[i].Delay + castedTime);
                    }
                    
                    else 
                        OnStateActivation(animator, sortedDataList[i].AnimationObjectName, sortedDataList[i].Activate);
                }
                break;
            default:
                for (int i = 0; i < sortedDataList.Count; i++)
                {
                    // A zero or negative delay applies immediately; when no helper exists, a
                    // positive delay has no effect.
                    if (sortedDataList[i].Delay > 0 && InvokeHelper.HasInstance)
                    {
                        var temp = i;
                        InvokeHelper.Invoke(() => OnStateActivation(animator, sortedDataList[temp].AnimationObjectName, sortedDataList[temp].Activate), sortedDataList[i].Delay);
                    }
                    else 
                        OnStateActivation(animator, sortedDataList[i].AnimationObjectName, sortedDataList[i].Activate);
                }
                break;
        }
    }

    private void OnStateActivation(Animator animator, string animationObjectName, bool activate)
    {
        // A null lookup result is not cached, so the lookup runs again on later calls.
        if (animObjActivator == null)
        {
            animObjActivator = animator.gameObject.GetComponent<AnimationObjectsActivator>();
        }
        if (animController == null)
        {
            animController = animator.gameObject.GetComponent<CharacterAnimatorController>();
        }
        
        // Deactivation also calls AnimationEnd on the controller, even when no activator component
        // is found.
        if (animController != null && !activate)
        {
            animController.AnimationEnd();
        }

        if (animObjActivator != null)
        {
            animObjActivator.SetActiveGameObject(animationObjectName, activate);
        }
    }
}

[Serializable]
public class ObjectActivationData
{
    public string AnimationObjectName;
    public bool Activate;
    public StateTransitionType StateTransitionType;
    /// <summary>
    /// Seconds, since it is added to stateInfo.length for end-of-animation entries.
    /// </summary>
    public float Delay = 0f;
}
