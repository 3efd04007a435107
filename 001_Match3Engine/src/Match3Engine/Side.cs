/*
 * A side of a board slot: the four straight neighbours and the four diagonal ones. TopRight is the
 * name some callers give to UpperRight.
 */
public enum Side
{
    Null,
    Top,
    Bottom,
    Right,
    Left,
    UpperRight,
    UpperLeft,
    LowerRight,
    LowerLeft,
    TopRight = UpperRight
}
