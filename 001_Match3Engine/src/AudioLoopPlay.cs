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

	private void Start()
	{
		audioSource.clip = audioClip.GetSource();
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
				audioSource.loop = true;
				audioSource.Play();
				isPlaySound = true;
			}
			if (!animator.GetBool(boolName) && isPlaySound)
			{
				audioSource.loop = false;
				audioSource.DOFade(0f, 1f)
					.OnComplete(delegate
				{
					audioSource.enabled = false;
				});
			}
		}
	}
}
