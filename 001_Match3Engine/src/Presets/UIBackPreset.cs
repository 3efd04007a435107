/*
 * Builds a background from a BackPresetData. Init stores the data. Set copies it onto the fixed
 * back image and spawns one clone of the decor template per decor entry. Clear destroys those
 * clones and drops the data. Init must run before Set, because Set reads data without a null
 * check. Set appends clones to decorItems without removing older ones, so calling it twice before
 * Clear leaves two sets of decor.
 */
using System.Collections.Generic;
using Presets;
using UnityEngine;

namespace Presets
{
    public class UIBackPreset : UIPreset
    {
        public BackPresetData data;
        public UISpriteAssetReference backAssetReference;
        public UISpriteAssetReference decorItemTemplate;
        public List<UISpriteAssetReference> decorItems = new List<UISpriteAssetReference>();

        public override void Init(PresetData data)
        {
            // The cast throws InvalidCastException if the manager pairs this preset's id with a
            // different PresetData subclass.
            this.data = (BackPresetData) data;
        }

        [ContextMenu("Set")]
        public override void Set()
        {
            SpriteObjectData.CopySpriteReferenceFromData(backAssetReference, data.Back);
            if ( backAssetReference && backAssetReference.NeedLoad() )
            {
                RectTransformData.CopyRectTranformFromData((RectTransform) backAssetReference.transform, data.Back.position);
                backAssetReference.LoadObject();
            }

            for (int i = 0; i < data.DecorItems.Count; i++)
            {
                SpriteObjectData item = data.DecorItems[i];
                UISpriteAssetReference instance = this.InstantiateClone(decorItemTemplate, root, Sibling.SetAsLastSibling, true);
                SpriteObjectData.CopySpriteReferenceFromData(instance, item);  
                RectTransformData.CopyRectTranformFromData((RectTransform)instance.transform, item.position);
                if (instance.NeedLoad())
                {
                    instance.LoadObject();
                }
                decorItems.Add(instance);
            }   
        }

        [ContextMenu("Clear")]
        public override void Clear()
        {
            for (int i = 0; i < decorItems.Count; i++)
            {
                UISpriteAssetReference item = decorItems[i];
                // DestroyImmediate removes each clone at once rather than at end of frame, which
                // also lets the Clear context menu work outside play mode.
                DestroyImmediate(item.gameObject);
            }
            decorItems.Clear();
            data = null;
        }
    }
}
