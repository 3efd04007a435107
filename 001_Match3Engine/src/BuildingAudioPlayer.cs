/// <summary>
/// Plays a clip as a UI sound through the shared audio manager after a fixed delay, at the clip's
/// volume scale.
/// </summary>
public class BuildingAudioPlayer : IBuildingAnimation {
    private AssetBundleAudioClip _audio;
    private float _delay;

    public BuildingAudioPlayer(AssetBundleAudioClip audio, float delay) {
        _audio = audio;
        _delay = delay;
    }

    public void Play()
    {
        MonoSingleton<AudioManager>.Instance.PlayUISoundWithDelay(_audio.GetSource(), _delay, _audio.volumeScale);
    }
    
    public void Kill() { }
}
