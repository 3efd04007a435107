/*
 * Starts and stops a looping clip on its own AudioSource by following an animator bool: when the
 * bool turns true the source plays looped at its starting volume; when it turns false the looping
 * ends and the volume fades out over one second before the source is disabled.
 */
using DG.Tweening;
using UnityEngine;

public class AudioLoopPlay : MonoBehaviour
{
	[SerializeField]
	private Animator animator;
	[SerializeField]
	private AssetBundleAudioClip audioClip;
	[SerializeField]
	private string boolName;
	[SerializeField]
	private AudioSource audioSource;

	private bool isPlaySound;

	private float volume;

	private void Start()
	{
		audioSource.clip = audioClip.GetSource();
		// The starting volume is stored because the fade-out lowers it, and every restart sets it
		// back.
		volume = audioSource.volume;
	}

	private void PlayAnimationEventSound()
	{
		if (!MonoSingleton<GameController>.HasInstance || !MonoSingleton<GameController>.Instance.Locations.IsApplied)
		{
			return;
		}
		if (animator != null)
		{
			if (animator.GetBool(boolName) && !isPlaySound)
			{
				// Stops a running fade so its completion callback cannot disable the source after
				// it restarts.
				audioSource.DOKill();
				audioSource.enabled = true;
				audioSource.volume = volume;
				audioSource.loop = true;
				audioSource.Play();
				isPlaySound = true;
			}
			if (!animator.GetBool(boolName) && isPlaySound)
			{
				audioSource.loop = false;
				isPlaySound = false;
				audioSource.DOFade(0f, 1f)
					.OnComplete(delegate
				{
					audioSource.enabled = false;
				});
			}
		}
	}
}
