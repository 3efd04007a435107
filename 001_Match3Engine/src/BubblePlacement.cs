/// <summary>
/// Placement side for a bubble, with two values: Right or Left.
/// </summary>
public enum BubblePlacement
{
    Right,
    Left
}
