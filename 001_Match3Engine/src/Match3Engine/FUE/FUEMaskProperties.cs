/*
 * Serializable settings for a tutorial mask image: sprite, size, nine-slice border, pivot,
 * mirroring, opacity and an inner-interaction flag. position and scale are not serialized and are
 * filled in at run time. The copy constructor copies all thirteen fields and, when a slice border
 * is set, builds a new sprite from the same texture region with that border.
 */
using System;
using UnityEngine;

namespace Match3Engine.FUE
{
    [Serializable]
    public class FUEMaskProperties
    {
        public bool isOn;
        public Sprite sprite;
        [NonSerialized] public Vector2 position;
        public Vector2 size;
        public Vector4 slice;
        public Vector2 pivot;
        [NonSerialized] public Vector2 scale;
        public Vector2 additionalScale = new Vector2(0,0);
        public bool flipXY;
        public bool mirrorX;
        public bool mirrorY;
        public float opacity;

        public bool enableInnerImageInteract;

        public FUEMaskProperties()
        {
        }

        public FUEMaskProperties(FUEMaskProperties copied)
        {
            isOn = copied.isOn;
            position = copied.position;
            size = copied.size;
            pivot = copied.pivot;
            scale = copied.scale;
            flipXY = copied.flipXY;
            mirrorX = copied.mirrorX;
            mirrorY = copied.mirrorY;
            opacity = copied.opacity;
            slice = copied.slice;
            sprite = copied.sprite;
            additionalScale = copied.additionalScale;
            enableInnerImageInteract = copied.enableInnerImageInteract;

            // A nonzero border means nine-slicing. Sprite.Create takes the border as its last
            // argument with a FullRect mesh and extrude 1, so the copy gets its own sliced sprite
            // and the source sprite stays unchanged.
            if(slice != Vector4.zero)
            {
                Sprite spr = copied.sprite;
                sprite = Sprite.Create(spr.texture, spr.rect, spr.pivot, spr.pixelsPerUnit, 1, SpriteMeshType.FullRect, slice);
            }
            else
            {
                // With no border, the copy shares the same sprite object as the source.
                sprite = copied.sprite;
            }
        }
    }
}
