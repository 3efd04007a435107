/// <summary>
/// Reports a character's current movement speed as a float.
/// </summary>
public interface ICharacterMovement
{
    float GetCurrentSpeed();
}
