/*
 * Builds a world-space Rect for a RectTransform from its bottom-left world corner.
 */
using UnityEngine;

public static class RectTransformExt
{
    public static Rect GetWorldRect(this RectTransform rt, Vector2 canvasScale)
    {
        Vector3[] corners = new Vector3[4];
        rt.GetWorldCorners(corners);

        // GetWorldCorners puts bottom-left first; the size is the local rect scaled per axis, so
        // 100x50 at scale (0.5, 0.5) gives 50x25.
        Vector3 bottomLeft = corners[0];
        Vector2 scaledRect = new Vector2(
            canvasScale.x * rt.rect.size.x,
            canvasScale.y * rt.rect.size.y
        );
        return new Rect(bottomLeft, scaledRect);
    }
}
