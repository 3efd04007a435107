/// <summary>
/// Side choice for text, where Left is zero and the default.
/// </summary>
public enum TextSide
{
    Left,
    Right,
    Top,
    Bottom
}
