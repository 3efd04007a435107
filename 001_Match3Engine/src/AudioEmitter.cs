/*
 * Plays a UI sound through the shared AudioManager: the named clip when the type is Custom,
 * otherwise the manager's default sound for the chosen type.
 */
using UnityEngine;

public class AudioEmitter : MonoBehaviour
{
	public AudioClipType clipType;
	public string customClipName;

	public void PlayUISound()
	{
		if (!MonoSingleton<AudioManager>.HasInstance)
		{
			return;
		}
		if (clipType == AudioClipType.Custom)
		{
			MonoSingleton<AudioManager>.Instance.PlayUISound(customClipName, 1f);
		}
		else
		{
			MonoSingleton<AudioManager>.Instance.PlayDefaultUISound(clipType);
		}
	}
}
