/// <summary>
/// A building animation that can be played and stopped with Kill.
/// </summary>
public interface IBuildingAnimation 
{
    void Play ();
    void Kill ();
}
