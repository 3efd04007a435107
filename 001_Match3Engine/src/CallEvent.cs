/*
 * Animator state behaviour that, when a state starts, shows a named object through an
 * AnimationObjectsActivator and, when the state ends, tells the CharacterAnimatorController that
 * the animation ended and hides that object again. Each step may be delayed through InvokeHelper.
 * Both components are looked up on the animator's GameObject and cached once found.
 */
using CharacterSystem;
using UnityEngine;

public class CallEvent : StateMachineBehaviour {
    public string AnimationName;
    [Tooltip("если нужно только включить обьект. а при выходе не нужно выключать")]
    public bool OnlyActivate;
    public float OnStateEnterDelay;
    public float OnStateExitDelay;
   private AnimationObjectsActivator animObjActivator;
   private CharacterAnimatorController animController;

   public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
       // The delay is honoured only when an InvokeHelper instance exists; with no delay or no
       // helper, the activation runs within this callback.
       if (OnStateEnterDelay > 0 && MonoSingleton<InvokeHelper>.HasInstance)
       {
           InvokeHelper.Invoke(()=> OnStateEnterActivation(animator), OnStateEnterDelay);
       }
       else
       {
           OnStateEnterActivation(animator);
       }
   }

   private void OnStateEnterActivation(Animator animator)
   {
       if (animObjActivator == null)
       {
           animObjActivator = animator.gameObject.GetComponent<AnimationObjectsActivator>();
       }

       if (animObjActivator != null)
       {
           animObjActivator.SetActiveGameObject(AnimationName, true);
       }
   }

   public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
       if (OnStateExitDelay > 0 && MonoSingleton<InvokeHelper>.HasInstance)
       {
           InvokeHelper.Invoke(()=> OnStateExitActivation(animator), OnStateExitDelay);
       }
       else
       {
           OnStateExitActivation(animator);
       }
       
   }

   private void OnStateExitActivation(Animator animator)
   {
       // OnlyActivate skips the whole exit step, so neither the end notice nor the hiding happens.
       if (OnlyActivate) { return;}
       if (animController == null)
       {
           animController = animator.gameObject.GetComponent<CharacterAnimatorController>();
       }

       if (animController != null)
       {
           animController.AnimationEnd();
       }
       
       if (animObjActivator == null)
       {
           animObjActivator = animator.gameObject.GetComponent<AnimationObjectsActivator>();
       }
        
       
       if (animObjActivator != null)
       {
           animObjActivator.SetActiveGameObject(AnimationName, false);
       }
   }
}
