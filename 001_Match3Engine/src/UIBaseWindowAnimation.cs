/*
 * Base of a window's open and close animation (UIBaseWindow.windowAnimation). The window plays it
 * as it opens and closes and waits while IsAnimationPlaying; the sounds of opening and closing are
 * played through the AudioManager (None plays nothing).
 */
using UnityEngine;

public abstract class UIBaseWindowAnimation : MonoBehaviour
{
	public AudioClipType openClipType = AudioClipType.DefaultWindowOpen;

	public AudioClipType closeClipType = AudioClipType.DefaultWindowClose;

	public abstract bool IsAnimationPlaying();

	public abstract void PlayOpenAnimation();

	public abstract void PlayCloseAnimation();

	public abstract void UpdateAnimation();

	public abstract void HideImmediately();

	public abstract void ShowImmediately();

	public abstract void StopAnimation();

	// Finds again the objects that the animation moves, after the window's content changed.
	public abstract void UpdateAnimationComponent();

	protected void PlayOpenAudio()
	{
		PlaySound(openClipType);
	}

	protected void PlayCloseAudio()
	{
		PlaySound(closeClipType);
	}

	private static void PlaySound(AudioClipType clipType)
	{
		if (MonoSingleton<AudioManager>.HasInstance)
		{
			MonoSingleton<AudioManager>.Instance.PlayDefaultUISound(clipType);
		}
	}
}
