/*
 * Plays the game's music and its interface sounds, and keeps the player's choice of sound and music
 * (on or off) in the saved settings across starts. A default sound is the clip set for its
 * AudioClipType; a custom one is found by its name among the known clips. Mute silences both for a
 * while (an ad plays its own sound) without changing the player's choice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoSingleton<AudioManager>
{
	private const string SoundOnKey = "SoundOn";
	private const string MusicOnKey = "MusicOn";

	[Serializable]
	public class DefaultSound
	{
		public AudioClipType type;
		public AudioClip clip;
	}

	public AudioSource gameMusic;

	[SerializeField]
	private AudioSource _uiSound;

	[SerializeField]
	private List<DefaultSound> _defaultSounds = new List<DefaultSound>();

	[SerializeField]
	private List<AudioClip> _customSounds = new List<AudioClip>();

	private bool _muted;

	protected override void Init()
	{
		DontDestroyOnLoad(gameObject);
		UpdateVolumes();
	}

	public bool IsSoundOn()
	{
		return PlayerPrefs.GetInt(SoundOnKey, 1) == 1;
	}

	public bool IsMusicOn()
	{
		return PlayerPrefs.GetInt(MusicOnKey, 1) == 1;
	}

	public void SwitchSound(bool on)
	{
		PlayerPrefs.SetInt(SoundOnKey, on ? 1 : 0);
		PlayerPrefs.Save();
		UpdateVolumes();
	}

	public void SwitchMusic(bool on)
	{
		PlayerPrefs.SetInt(MusicOnKey, on ? 1 : 0);
		PlayerPrefs.Save();
		UpdateVolumes();
	}

	public void Mute(bool mute)
	{
		_muted = mute;
		UpdateVolumes();
	}

	private void UpdateVolumes()
	{
		gameMusic.mute = _muted || !IsMusicOn();
		_uiSound.mute = _muted || !IsSoundOn();
	}

	public void PlayDefaultUISound(AudioClipType clipType)
	{
		DefaultSound sound = _defaultSounds.Find(s => s.type == clipType);
		if (sound != null)
		{
			PlayUISound(sound.clip);
		}
	}

	public void PlayUISound(string clipName, float volumeScale)
	{
		PlayUISound(_customSounds.Find(c => c != null && c.name == clipName), volumeScale);
	}

	/// <summary>
	/// A one-shot sound plays over the others; any other takes the interface source's place.
	/// </summary>
	public void PlayUISound(AudioClip clip, float volumeScale = 1f, bool oneShot = false)
	{
		if (clip == null || _uiSound.mute)
		{
			return;
		}
		if (oneShot)
		{
			_uiSound.PlayOneShot(clip, volumeScale);
			return;
		}
		_uiSound.clip = clip;
		_uiSound.volume = volumeScale;
		_uiSound.Play();
	}

	public void PlayUISoundWithDelay(AudioClip clip, float delay, float volumeScale)
	{
		StartCoroutine(PlayAfter(clip, delay, volumeScale));
	}

	private IEnumerator PlayAfter(AudioClip clip, float delay, float volumeScale)
	{
		yield return new WaitForSeconds(delay);
		PlayUISound(clip, volumeScale, true);
	}
}
