/*
 * Forwards play, stop and rewind calls to one assigned Unity Animation component.
 */
using UnityEngine;

public class AnimationRunner : MonoBehaviour
{
	public Animation animation;

	public void Play() {
		animation.Play();
	}

	public void PlayByName(string name) {					
		animation.Play(name);
	}

 	public void Stop() {
		animation.Stop();
	}

	public void RewindAndStop() {
		animation.Rewind ();
		InvokeHelper.Invoke (animation.Stop, new WaitForEndOfFrame());
	}

	/// <summary>
	/// Samples the rewound first frame so its pose is applied, then disables the component.
	/// </summary>
	public void ResetAnimation(){
		animation.Play();
		animation.Rewind();
		animation.Sample();
		animation.enabled = false;
	}
}
