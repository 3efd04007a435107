/*
 * Each time the animator enters the state, stores a random integer from 0 to numberOfStates minus
 * 1 in the named Animator integer parameter.
 */
using UnityEngine;

public class SetRandomInt : StateMachineBehaviour {
	public string intParameterName;
	public int numberOfStates;

	public virtual void Action(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// The upper bound is exclusive, so with numberOfStates set to 3 the result is 0, 1 or 2.
		int rand = UnityEngine.Random.Range(0, numberOfStates);
		animator.SetInteger(intParameterName, rand);
	}
}
