/*
 * An invisible UI Graphic: its mesh is always empty, so it draws nothing but can still catch
 * raycasts. In the editor, its rect is outlined with gizmo lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRaycastTarget : Graphic, ICanvasRaycastFilter
{
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        if (!enabled)
            return false;

        Vector2 point;
        // This fails only when the screen ray cannot meet the rect's plane; the local point is not
        // compared with the rect's bounds.
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, eventCamera, out point))
            return false;

        return true;
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }

    private void OnDrawGizmos()
    {
        if (!enabled) return;

        Vector3[] worldCorners = new Vector3[4];
        rectTransform.GetWorldCorners(worldCorners);

        Color previousColor = Gizmos.color;
        Gizmos.color = color;

        // The i<j pairs give six lines, the four edges plus both diagonals, drawn between corners
        // projected through Camera.main.
        for (int i = 0; i < 4; i++)
        {
            for (int j = i + 1; j < 4; j++)
            {
                Vector2 screenCorner0 = RectTransformUtility.WorldToScreenPoint(Camera.main, worldCorners[i]);
                Vector2 screenCorner1 = RectTransformUtility.WorldToScreenPoint(Camera.main, worldCorners[j]);

                Gizmos.DrawLine(screenCorner0, screenCorner1);
            }
        }

        Gizmos.color = previousColor;
    }
}
