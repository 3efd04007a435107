/// <summary>
/// Object that exposes a float Weight.
/// </summary>
public interface IWeightObject
{
    float Weight { get; }
}
