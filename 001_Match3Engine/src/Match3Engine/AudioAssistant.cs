/*
 * Plays the match-3 sound effects by name and ducks the game's music. The clips come from the
 * match-3 sounds bundle (the start's bundle task of type Match3Sounds), found by clip name and kept
 * once found; LoadTilesSounds (AudioAssistant.Tiles.cs) takes the
 * names that the board's pieces use, and LoadSounds, run when
 * the bundle has loaded, fetches again every name known so far. A sound plays only while the
 * player has sound on and no ad has muted it. FadeMusic lowers the music to a share of its volume
 * and then brings it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine
{
	public partial class AudioAssistant : MonoSingleton<AudioAssistant>
	{
		[SerializeField]
		private AudioSource _sfx;

		private readonly Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();
		private bool _muted;
		private Coroutine _fade;
		private AudioSource _fadedMusic;
		private float _musicVolume;

		protected override void Init()
		{
			if (_sfx == null)
			{
				_sfx = gameObject.AddComponent<AudioSource>();
			}
		}

		/// <summary>
		/// Plays the named sound once, after the delay in seconds.
		/// </summary>
		public void Shot(string clipName, float delay = 0f)
		{
			if (string.IsNullOrEmpty(clipName) || !CanPlay())
			{
				return;
			}
			AudioClip clip = GetClip(clipName);
			if (clip == null)
			{
				return;
			}
			if (delay > 0f)
			{
				StartCoroutine(ShotAfter(clip, delay));
				return;
			}
			_sfx.PlayOneShot(clip);
		}

		/// <summary>
		/// Silences the sounds while an ad plays, without changing the player's choice.
		/// </summary>
		public void Mute(bool mute)
		{
			_muted = mute;
			_sfx.mute = mute;
		}

		/// <summary>
		/// Lowers the game's music to volume (a share of its level) over fadeOutTime seconds, then
		/// brings it back to its level over fadeInTime seconds.
		/// </summary>
		public void FadeMusic(float fadeOutTime, float volume, float fadeInTime)
		{
			AudioSource music = MonoSingleton<AudioManager>.Instance.gameMusic;
			if (music == null)
			{
				return;
			}
			if (_fade != null)
			{
				StopCoroutine(_fade);
				_fadedMusic.volume = _musicVolume;
			}
			_fadedMusic = music;
			_musicVolume = music.volume;
			_fade = StartCoroutine(Fade(music, _musicVolume * volume, fadeOutTime, fadeInTime));
		}

		/// <summary>
		/// Fetches again every sound known so far, now that the match-3 sounds bundle has loaded.
		/// </summary>
		public void LoadSounds()
		{
			foreach (string clipName in new List<string>(_clips.Keys))
			{
				_clips[clipName] = LoadClip(clipName);
			}
		}

		private bool CanPlay()
		{
			return !_muted && MonoSingleton<AudioManager>.Instance.IsSoundOn();
		}

		private AudioClip GetClip(string clipName)
		{
			AudioClip clip;
			if (!_clips.TryGetValue(clipName, out clip) || clip == null)
			{
				clip = LoadClip(clipName);
				_clips[clipName] = clip;
			}
			return clip;
		}

		private static AudioClip LoadClip(string clipName)
		{
			InitialBundlesTasksSettings settings = ResourceManager.GetInitialBundlesTaskSettings();
			if (settings == null)
			{
				return null;
			}
			foreach (BundleTaskData task in settings.tasks)
			{
				if (task.taskData == null || task.taskData.type != BundleTaskConfig.TaskType.Match3Sounds)
				{
					continue;
				}
				AudioClip clip = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<AudioClip>(task.GetBundleId(), clipName, true);
				if (clip != null)
				{
					return clip;
				}
			}
			return null;
		}

		private IEnumerator ShotAfter(AudioClip clip, float delay)
		{
			yield return new WaitForSeconds(delay);
			if (CanPlay())
			{
				_sfx.PlayOneShot(clip);
			}
		}

		private IEnumerator Fade(AudioSource music, float lowVolume, float fadeOutTime, float fadeInTime)
		{
			yield return FadeTo(music, _musicVolume, lowVolume, fadeOutTime);
			yield return FadeTo(music, lowVolume, _musicVolume, fadeInTime);
			_fade = null;
		}

		private static IEnumerator FadeTo(AudioSource music, float from, float to, float duration)
		{
			for (float time = 0f; time < duration; time += Time.deltaTime)
			{
				music.volume = Mathf.Lerp(from, to, time / duration);
				yield return null;
			}
			music.volume = to;
		}
	}
}
