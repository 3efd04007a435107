/*
 * Transition that activates its object and starts the assigned particle system, if one is set.
 */
using UnityEngine;

public class BuildingParticlesTransition : BuildingTransitionAnimation
{
	public ParticleSystem targetParticleSystem;

	public override void PlayAnimation()
	{
		gameObject.SetActive(true);
		if (targetParticleSystem != null)
		{
			targetParticleSystem.Play();
		}
	}
}
