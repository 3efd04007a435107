/*
 * Builds a title from a TitlePresetData. Set first loads any text references that still need it,
 * then clones the decor template once per decor entry, copies that entry's look and position onto
 * the clone and loads its sprite. Clear destroys only those clones and drops the data, leaving the
 * text references loaded. Set needs Init first and adds clones without removing older ones.
 */
using System.Collections.Generic;
using Presets;
using UnityEngine;
using UnityEngine.UI;

namespace Presets
{
    public class UITitlePreset : UIPreset
    {
        public TitlePresetData data;
        
        public UISpriteAssetReference decorItemReferenceTemplate;
        
        public List<UITextMeshAssetRef> textAssetReferences = new List<UITextMeshAssetRef>();
        public List<UISpriteAssetReference> decorItems = new List<UISpriteAssetReference>();

        public override void Init(PresetData data)
        {
            this.data = (TitlePresetData)  data;
        }
        
        public override void Set()
        {
            for (int i = 0; i < textAssetReferences.Count; i++)
            {
                if (textAssetReferences[i].NeedLoad())
                {
                    textAssetReferences[i].LoadObject();
                }
            }

            for (int i = 0; i < data.DecorItems.Count; i++)
            {
                var item = data.DecorItems[i];
                UISpriteAssetReference instance = this.InstantiateClone(decorItemReferenceTemplate, root, Sibling.SetAsLastSibling, true);

                SpriteObjectData.CopySpriteReferenceFromData(instance, item);
                RectTransformData.CopyRectTranformFromData((RectTransform) instance.transform, item.position);

                if (instance.NeedLoad())
                {
                    instance.LoadObject();
                }

                decorItems.Add(instance);
            }
        }

        public override void Clear()
        {
            for (int i = 0; i < decorItems.Count; i++)
            {
                UISpriteAssetReference item = decorItems[i];
                // DestroyImmediate removes each clone at once instead of at end of frame.
                DestroyImmediate(item.gameObject);
            }

            decorItems.Clear();
            
            data = null;
        }
    }
}
