// Stand-in for the Unity engine's AudioSource and AudioListener: they keep their settings and whether a
// clip plays, and make no sound. A clip plays for its length of real (unscaled) time unless it loops.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private bool _playing;
        private bool _paused;
        private float _started;
        private float _pausedAt;
        private float _oneShotsEnd;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool mute { get; set; }

        public bool isPlaying
        {
            get
            {
                if (Time.unscaledTime < _oneShotsEnd) return true;
                if (!_playing || _paused || clip == null) return false;
                return loop || Time.unscaledTime - _started < clip.length;
            }
        }

        public void Play()
        {
            _playing = true;
            _paused = false;
            _started = Time.unscaledTime;
        }

        public void Stop()
        {
            _playing = false;
            _paused = false;
            _oneShotsEnd = 0f;
        }

        public void Pause()
        {
            if (!_playing || _paused) return;
            _paused = true;
            _pausedAt = Time.unscaledTime;
        }

        public void UnPause()
        {
            if (!_paused) return;
            _paused = false;
            _started += Time.unscaledTime - _pausedAt;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        /// <summary>
        /// The clip is never played and volumeScale is ignored; only the time the clip would take
        /// is kept, for isPlaying, whereas Unity plays the clip at that volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) _oneShotsEnd = Mathf.Max(_oneShotsEnd, Time.unscaledTime + clip.length);
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;

        public static bool pause { get; set; }
    }
}
