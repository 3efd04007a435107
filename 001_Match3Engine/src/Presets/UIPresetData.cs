/*
 * Holds the ScriptableObject data behind the UI presets and the helpers that move values between
 * that data and live Image and RectTransform components. Each PresetData subclass keeps serialized
 * entries and, in OnEnable, deep-copies them into non-serialized runtime fields that its getters
 * return, so runtime edits through those getters leave the serialized entries unchanged. A Preset
 * groups PresetData assets and PresetSettings groups Presets. The copy helpers return early on a
 * missing component or null data.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Cutscene;
using UnityEngine;
using UnityEngine.UI;

namespace Presets
{
    public abstract class PresetData : Assets.Scripts.Cutscene.Node
    {
        /// <summary>
        /// Matched against UIPreset.id by the manager; several views can share one id and each of
        /// them then receives this data.
        /// </summary>
        public int id;
    }

    [Serializable]
    [CreateAssetMenu(menuName = "Presets/BackPresetData")]
    public class BackPresetData : PresetData
    {
        [SerializeField] private SpriteObjectData back;
        [NonSerialized] private SpriteObjectData m_Back;

        public SpriteObjectData Back => m_Back;
       

        [NonSerialized] private List<SpriteObjectData> m_DecorItems;
        [SerializeField] private List<SpriteObjectData> decorItems = new List<SpriteObjectData>();

        public List<SpriteObjectData> DecorItems => m_DecorItems;

        private void OnEnable()
        {
            // Clone builds a new SpriteObjectData with its own RectTransformData, so editing
            // Back.position at runtime leaves the serialized back unchanged.
            m_Back = (SpriteObjectData) back.Clone();
            // The list is rebuilt on each OnEnable, so DecorItems returns a fresh list after every
            // enable, and entries added to it are never serialized.
            m_DecorItems = new List<SpriteObjectData>();
            for (int i = 0; i < decorItems.Count; i++)
            {
                SpriteObjectData item = decorItems[i];
                SpriteObjectData item2 = (SpriteObjectData)item.Clone();
                m_DecorItems.Add(item2);
            }
        }
    }

    [Serializable]
    [CreateAssetMenu(menuName = "Presets/ButtonPresetData")]
    public class ButtonPresetData : PresetData
    {
        [SerializeField] private SpriteObjectData data;
        [NonSerialized] private SpriteObjectData m_Data;

        public SpriteObjectData Data => m_Data;

        private void OnEnable()
        {
            // Same copy-on-enable as BackPresetData, for the button's single entry.
            m_Data = (SpriteObjectData) data.Clone();
        }
    }

    [Serializable]
    [CreateAssetMenu(menuName = "Presets/TitlePresetData")]
    public class TitlePresetData : PresetData
    {
        [NonSerialized] private List<SpriteObjectData> m_decorItems;
        [SerializeField] private List<SpriteObjectData> decorItems = new List<SpriteObjectData>();

        public List<SpriteObjectData> DecorItems => m_decorItems;
        
        private void OnEnable()
        {
            m_decorItems = new List<SpriteObjectData>();
            for (int i = 0; i < decorItems.Count; i++)
            {
                SpriteObjectData item = decorItems[i];
                SpriteObjectData item2 = (SpriteObjectData)item.Clone();
                m_decorItems.Add(item2);
            }
        }
    }

    [CreateAssetMenu(menuName = "Presets/Preset")]
    public class Preset : ScriptableObject
    {
        /// <summary>
        /// Each entry is routed to views by its id in UIPresetManager.SetPreset.
        /// </summary>
        public List<PresetData> data = new List<PresetData>();
    }

    [CreateAssetMenu(menuName = "Presets/Settings")]
    public class PresetSettings : ScriptableObject
    {
        public List<Preset> presets = new List<Preset>();
    }
    

    [Serializable]
    public class SpriteObjectData : ICloneable
    {
        public string id;
        public Color color = Color.white;

        /// <summary>
        /// Passes the pair sizeDelta and anchoredPosition, which the params constructor turns into
        /// one dictionary entry with sizeDelta as key.
        /// </summary>
        [RectTransformData(new string[] { "sizeDelta", "anchoredPosition" })] 
        public RectTransformData position;

        #region Image
    

        public Image.Type imageType;
        public Image.FillMethod fillMethod;
        public bool preserveAspect;

        #endregion

        /// <summary>
        /// Clone assigns this reference as is rather than copying it.
        /// </summary>
        public AssetBundleSprite spriteReference;

        /// <summary>
        /// Copies name, tint, image type, fill method, aspect flag and sprite asset onto the view.
        /// Position is not touched, so callers apply it separately with
        /// RectTransformData.CopyRectTranformFromData.
        /// </summary>
        public static void CopySpriteReferenceFromData( UISpriteAssetReference uiReference, SpriteObjectData data )
        {
            if ( !uiReference || data == null )
                return;

            uiReference.name = data.id;
            uiReference.Image.color = data.color;

            uiReference.Image.type = data.imageType;
            uiReference.Image.fillMethod = data.fillMethod;
            uiReference.Image.preserveAspect = data.preserveAspect;
            uiReference.asset = data.spriteReference;
        }

        /// <summary>
        /// Reverse of CopySpriteReferenceFromData over the same fields; position is likewise left
        /// unchanged.
        /// </summary>
        public static void CopyDataFromSpriteReference(UISpriteAssetReference uiReference, SpriteObjectData data)
        {
            if (!uiReference || data == null)
                return;

            data.id = uiReference.name;
            data.color = uiReference.Image.color;

            data.imageType = uiReference.Image.type;
            data.fillMethod = uiReference.Image.fillMethod;
            data.preserveAspect = uiReference.Image.preserveAspect;
            
            data.spriteReference = uiReference.asset;
        }

        public object Clone()
        {
            SpriteObjectData objectData = new SpriteObjectData();
            objectData.id = this.id;
            // position must be non-null here because Clone is called on it directly; the Color and
            // enum values below copy by value.
            objectData.position = (RectTransformData) this.position.Clone();
            objectData.color = color;
            
            objectData.imageType = imageType;
            objectData.fillMethod = fillMethod;
            objectData.preserveAspect = preserveAspect;

            objectData.spriteReference = spriteReference;

            return objectData;
        }
    }

    public class RectTransformDataAttribute : PropertyAttribute
    {
        public Dictionary<string, string> propertiesNames;

        /// <summary>
        /// Pairs RectTransform property names with the RectTransformData fields that hold them,
        /// e.g. localEulerAngles with rotation and localScale with scale.
        /// </summary>
        public RectTransformDataAttribute()
        {
            propertiesNames = new Dictionary<string, string>()
            {
                {"anchoredPosition", "anchoredPosition"}, 
                {"sizeDelta", "sizeDelta"}, 
                {"anchorMin", "anchorMin"}, 
                {"anchorMax", "anchorMax"}, 
                {"pivot", "pivot"}, 
                {"localEulerAngles", "rotation"}, 
                {"localScale", "scale"}
            };
        }

        public RectTransformDataAttribute(Dictionary<string, string> propertiesNames)
        {
            this.propertiesNames = propertiesNames;
        }

        /// <summary>
        /// Reads the arguments as key, value pairs: a, b, c, d gives a→b and c→d. An odd count,
        /// such as three names, leaves the dictionary empty, and a repeated key makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public RectTransformDataAttribute(params string[] propertiesNames)
        {
            this.propertiesNames = new Dictionary<string, string>();
            if (propertiesNames.Length % 2 == 0)
            {
                for (int i = 0; i < propertiesNames.Length; i += 2)
                {
                    this.propertiesNames.Add(propertiesNames[i], propertiesNames[i + 1]);
                }
            }
        }

        /// <summary>
        /// Same pairing as the params constructor, with the first argument stored in type instead
        /// of being read as a name.
        /// </summary>
        public RectTransformDataAttribute(string type, params string[] propertiesNames)
        {
            this.type = type;
            this.propertiesNames = new Dictionary<string, string>();
            if (propertiesNames.Length % 2 == 0)
            {
                for (int i = 0; i < propertiesNames.Length; i += 2)
                {
                    this.propertiesNames.Add(propertiesNames[i], propertiesNames[i + 1]);
                }
            }
        }

        public string type = string.Empty;
    }

    [Serializable]
    public class RectTransformData : ICloneable
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        /// <summary>
        /// With these defaults, anchorMin 0,0 and anchorMax 1,1 stretch the rect over its parent,
        /// the pivot sits at the centre, and rotation and scale start neutral.
        /// </summary>
        public Vector2 anchorMin = Vector2.zero;
        public Vector2 anchorMax = Vector2.one;
        public Vector2 pivot = Vector2.one * 0.5f;
        public Vector3 rotation = Vector3.zero;
        public Vector3 scale = Vector3.one;

        /// <summary>
        /// Writes every field onto the RectTransform. Rotation goes through eulerAngles, which is
        /// world space, so under a rotated parent the resulting local angles differ from the stored
        /// values.
        /// </summary>
        public static void CopyRectTranformFromData(RectTransform rectTransform, RectTransformData data)
        {
            if (!rectTransform || data == null)
                return;
            
            rectTransform.anchoredPosition = data.anchoredPosition;
            rectTransform.sizeDelta = data.sizeDelta;
            rectTransform.anchorMin = data.anchorMin;
            rectTransform.anchorMax = data.anchorMax;
            rectTransform.pivot = data.pivot;
            rectTransform.eulerAngles = data.rotation;
            rectTransform.localScale = data.scale;
        }
        
        public static void CopyDataFromRectTransform(RectTransform rectTransform, RectTransformData data)
        {
            if ( !rectTransform || data == null)
                return;

            data.anchoredPosition = rectTransform.anchoredPosition;
            data.sizeDelta = rectTransform.sizeDelta;
            data.anchorMin = rectTransform.anchorMin;
            data.anchorMax = rectTransform.anchorMax;
            data.pivot = rectTransform.pivot;
            // Set writes into the existing rotation field in place; reading world eulerAngles
            // matches how CopyRectTranformFromData applies it.
            data.rotation.Set(rectTransform.eulerAngles.x, rectTransform.eulerAngles.y, rectTransform.eulerAngles.z);
            data.scale = rectTransform.localScale;
        }

        /// <summary>
        /// Every field is a Vector2 or Vector3 struct, so this field-by-field copy is fully
        /// independent of the source.
        /// </summary>
        public object Clone()
        {
            RectTransformData objectData = new RectTransformData();
            objectData.anchoredPosition = anchoredPosition;
            objectData.sizeDelta = sizeDelta;
            objectData.anchorMin = anchorMin;
            objectData.anchorMax = anchorMax;
            objectData.pivot = pivot;
            objectData.rotation = rotation;
            objectData.scale = scale;

            return objectData;
        }
    }
}
