/*
 * Drives a ball with two DOTween animations, one forward and one upward, restarted on demand
 * instead of playing on load. FirstPlayer resets both objects to their recorded start positions
 * and sends the forward tween toward positive z; SecondPlayer flips it to negative z without
 * resetting positions.
 */
using DG.Tweening;
using UnityEngine;

public class BallController : MonoBehaviour {

	public DOTweenAnimation tweenForward;
	public DOTweenAnimation tweenUp;

	private Vector3 posUp;
	private Vector3 posForward;

	private void Awake() {
		tweenForward.autoPlay = false;
		tweenUp.autoPlay = false;

		posUp = tweenUp.gameObject.transform.localPosition;
		posForward = tweenForward.gameObject.transform.localPosition;
	}

	public void FirstPlayer() {
		tweenUp.gameObject.transform.localPosition = posUp;
		tweenForward.gameObject.transform.localPosition = posForward;
		tweenForward.endValueV3.z = Mathf.Abs (tweenForward.endValueV3.z);
		tweenForward.DORestart (true);
		tweenUp.DORestart (true);
	}

	public void SecondPlayer() {
		tweenForward.endValueV3.z = -Mathf.Abs (tweenForward.endValueV3.z);
		tweenForward.DORestart (true);
		tweenUp.DORestart (true);
	}
}
