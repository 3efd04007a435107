/*
 * Plays each configured clip whose animation name matches the animator's current state on layer 0,
 * through the shared AudioManager; with no animator nothing plays.
 */
using UnityEngine;

public class AudioGateController : MonoBehaviour
{
	[SerializeField]
	private AssetBundleAudioClip[] _audioClip;
	[SerializeField]
	private Animator animator;

	private void PlaySound()
	{
		if (animator != null)
		{
			AnimatorStateInfo currentAnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
			for (int i = 0; i < _audioClip.Length; i++)
			{
				string layerName = animator.GetLayerName(0);
				// State names are matched as "LayerName.StateName", so animationName holds only
				// the state part.
				string fullLayerName = layerName + "." + _audioClip[i].animationName;
				if (currentAnimatorStateInfo.IsName(fullLayerName))
				{
					MonoSingleton<AudioManager>.Instance.PlayUISound(_audioClip[i].GetSource(), 1f, true);
				}
			}
		}
	}
}
