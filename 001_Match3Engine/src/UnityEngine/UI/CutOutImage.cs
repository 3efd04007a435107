/*
 * Overlay image that blocks raycasts everywhere except inside a rectangle, letting clicks reach
 * what lies beneath that hole.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    public class CutOutImage : CustomShapeImage
    {
       
        private Rect borderRect;

        /// <summary>
        /// Must be given in this rect transform's local space.
        /// </summary>
        public void SetTargetRect(Rect border)
        {
            borderRect = border;
        }

        public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, eventCamera, out localPoint);
            isRaycasting = !borderRect.Contains(localPoint);
            return isRaycasting;
        }
    }

}
