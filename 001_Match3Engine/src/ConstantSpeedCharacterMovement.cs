/// <summary>
/// Returns the same speed on every call, fixed when the object is constructed.
/// </summary>
public class ConstantSpeedCharacterMovement : ICharacterMovement
{
    private float _speed;

    public ConstantSpeedCharacterMovement(float speed)
    {
        _speed = speed;
    }

    public float GetCurrentSpeed()
    {
        return _speed;
    }
}
