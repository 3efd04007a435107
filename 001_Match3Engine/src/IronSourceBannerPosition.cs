/// <summary>
/// Banner placement, top or bottom, with explicit values 1 and 2.
/// </summary>
public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2
}
