/*
 * Serializable settings grouping an anchor, root transform, animation and icon cap.
 */
using System;
using UnityEngine;

[Serializable]
public class UISpecialEventIconRoot
{
    public UISpecialEventIconAnchor anchor;
    public RectTransform root;
    public UIElementBaseAnimation animation;
    public int maxIconsNumber;
}
