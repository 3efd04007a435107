/// <summary>
/// Icon anchor sides, where Top is zero and the default, and BottomRight is 4.
/// </summary>
public enum UISpecialEventIconAnchor
{
    Top,
    Bottom,
    Left,
    Right,
	BottomRight,
    LeftTop,
}
