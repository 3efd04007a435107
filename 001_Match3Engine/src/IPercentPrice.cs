/// <summary>
/// Price that exposes an integer percent value.
/// </summary>
public interface IPercentPrice
{
    int Percent { get; }
}
