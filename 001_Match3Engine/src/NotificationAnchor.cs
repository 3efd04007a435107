/// <summary>
/// Screen anchors where a notification can be placed.
/// </summary>
public enum NotificationAnchor
{
    LeftBottom,
    LeftMiddle,
    RightBottom,
    RightMiddle,
    LeftTop,
    CenterTop
}
