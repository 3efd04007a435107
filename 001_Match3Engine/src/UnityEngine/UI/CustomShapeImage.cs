/*
 * An image whose shape decides where it takes the pointer: the base of the tutorial's mask images.
 * alphaValueToRaycast is the least alpha that takes the pointer (0: the whole rectangle; above 1:
 * nothing); isRaycasting tells whether the last point asked took it.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    public class CustomShapeImage : Image
    {
        public float alphaValueToRaycast = 1;

        protected bool isRaycasting;

        public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            isRaycasting = alphaValueToRaycast <= 1 && base.IsRaycastLocationValid(screenPoint, eventCamera);
            return isRaycasting;
        }
    }
}
