/// <summary>
/// Frame rate modes from High to Low, plus MaxPossible; High is the default.
/// </summary>
public enum FPSMode
{
    High,
    Medium,
    Low,
    MaxPossible
}
