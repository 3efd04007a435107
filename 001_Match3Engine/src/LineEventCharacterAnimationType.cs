/// <summary>
/// Character animation for a line event: move left, move right, or stay.
/// </summary>
public enum LineEventCharacterAnimationType
{
    Left,
    Right,
    Stay
}
