/// <summary>
/// Exposes an object's tile audio effect data.
/// </summary>
public interface IAudioFX 
{
    TileAudioFXData AudioFXData { get; }
}
