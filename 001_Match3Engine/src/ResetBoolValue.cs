/*
 * Animator state behaviour that sets the named bool parameter to false whenever its state is
 * exited.
 */
using UnityEngine;

public class ResetBoolValue : StateMachineBehaviour {

	public string boolParameterName;

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetBool(boolParameterName, false);
	}
}
