/*
 * Drives a mask material from serialized fields. ApplyParams writes the texture, center, size,
 * pivot, scale, opacity, additive, slice, rotation and the flip and mirror flags into shader
 * properties, and does nothing while isOn is false. Create instantiates a mask prefab under the
 * HUD popup container and tweens its opacity and uniform scale, calling ApplyParams on every
 * update. The class runs in edit mode, so ApplyOnAwake applies parameters in the editor too.
 */
using DG.Tweening;
using Match3Engine;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class UIImageMaskController : MonoBehaviour, IPointerClickHandler
{
    const string resourcePath = "SwapMask/SwapMask";
    public bool clicked;

    public bool isOn = true;

    public UnityEngine.UI.Image mask;

    [Space(5f)]
    public Texture2D texture;

    public Vector2 position;
    public Vector2 slice;
    public Vector2 size;
    public Vector2 pivot;
    public Vector2 scale;

    public float opacity;
    public float additive;
    [Range(0, 360)]
    public float rotation;

    public bool flipXY;
    public bool mirrorX;
    public bool mirrorY;

    [Space(5f)] public bool ApplyOnAwake;


    public static UIImageMaskController Create(string name, Vector3 position, float fromOpacity, float toOpacity, float fromScale, float toScale, float duration = 1)
    {
        // The prefab path is the constant plus name, so name "Circle" loads
        // "SwapMask/SwapMaskCircle".
        var res = ResourceManager.GetResource<GameObject>(resourcePath + name);
        var mask = UnityEngine.Object.Instantiate(res).GetComponent<UIImageMaskController>();
        mask.transform.SetParent(LevelLoadController.Instance.HUDGetter.ContainerForPopups, false);
        // The z of position is dropped when it is stored in the Vector2 field.
        mask.position = position;
        mask.scale = Vector2.one * fromScale;
        mask.opacity = fromOpacity;
        DOTween.To(() => { return mask.opacity; }, (x) => { mask.opacity = x; mask.ApplyParams(); }, toOpacity, duration);
        // The getter reads scale.x only, and the setter writes the same value to x and y, so the
        // scale stays uniform from fromScale to toScale.
        DOTween.To(() => { return mask.scale.x; }, (x) => { mask.scale.x = mask.scale.y = x; mask.ApplyParams(); }, toScale, duration);

        return mask;
    }

    private void Awake()
    {
        if (ApplyOnAwake)
        {
            ApplyParams();
        }
    }

    public void ApplyParams()
    {
        if (!isOn)
        {
            return;
        }

        mask.material.SetTexture("_MainTex", texture);
        mask.material.SetFloat("_MaskCenterX", position.x);
        mask.material.SetFloat("_MaskCenterY", position.y);
        mask.material.SetFloat("_MaskSizeX", size.x);
        mask.material.SetFloat("_MaskSizeY", size.y);
        mask.material.SetFloat("_MaskPivotX", pivot.x);
        mask.material.SetFloat("_MaskPivotY", pivot.y);
        mask.material.SetFloat("_MaskScaleX", scale.x);
        mask.material.SetFloat("_MaskScaleY", scale.y);
        mask.material.SetFloat("_MaskOpacity", opacity);
        mask.material.SetFloat("_MaskAdditive", additive);
        mask.material.SetFloat("_MaskSliceX", slice.x);
        mask.material.SetFloat("_MaskSliceY", slice.y);
        mask.material.SetFloat("_MaskRotation", rotation);
        mask.material.SetFloat("_MaskFlipXY", flipXY ? 1f : 0f);
        mask.material.SetFloat("_MaskMirrorX", mirrorX ? 1f : 0f);
        mask.material.SetFloat("_MaskMirrorY", mirrorY ? 1f : 0f);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only sets the flag; nothing in this class resets it.
        clicked = true;
    }
}
