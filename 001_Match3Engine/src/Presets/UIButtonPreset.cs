/*
 * Applies a ButtonPresetData's single sprite entry to one existing image: Set copies the look,
 * then the position, then loads the sprite if needed, and Clear calls the image's own Clear and
 * drops the data.
 */
using Presets;
using UnityEngine;

namespace Presets
{
    public class UIButtonPreset : UIPreset
    {
        public ButtonPresetData data;
        public UISpriteAssetReference spriteReference;

        public override void Init(PresetData data)
        {
            this.data = (ButtonPresetData) data;
        }

        /// <summary>
        /// Overrides the coroutine-based base Set, so no routine is started and IsReady keeps its
        /// base value of true.
        /// </summary>
        public override void Set()
        {
            SpriteObjectData.CopySpriteReferenceFromData(spriteReference, data.Data);
            if ( spriteReference )
            {
                RectTransformData.CopyRectTranformFromData((RectTransform)spriteReference.transform, data.Data.position);
                if ( spriteReference.NeedLoad() )
                {
                    spriteReference.LoadObject();
                }
            }
        }

        public override void Clear()
        {
            if ( spriteReference )
            {
                spriteReference.Clear();
            }
            data = null;
        }
    }
}
