/*
 * A special offer's pack in the bank's pages: its layout, laid out as its page fills, its open
 * animation, and its particles, which play while the bank is open.
 */
using ControlledLayout;
using UnityEngine;

public class UISpecialPack : UISpecialOfferPopup
{
	public UIControlledLayout _layout;

	[SerializeField]
	private ParticleSystem[] _particles = new ParticleSystem[0];

	public void EnableParticles()
	{
		foreach (ParticleSystem particle in _particles)
		{
			particle.Play();
		}
	}

	public void DisableParticles()
	{
		foreach (ParticleSystem particle in _particles)
		{
			particle.Stop();
		}
	}
}
