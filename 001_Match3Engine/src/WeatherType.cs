/// <summary>
/// Weather kinds; None is 50, not 0, so default(WeatherType) equals Rain.
/// </summary>
public enum WeatherType
{
    None = 50,
    Rain = 0,
    Snow = 1,
}
