/*
 * Puts the assigned material on the target skinned mesh when this skin is selected; deselecting
 * leaves the material unchanged. ForceSetSkin only calls OnComplete, while SetSkin also switches
 * the object's active state through the base class.
 */
using UnityEngine;
using DG.Tweening;

public class BuildingSkinMeshMaterialComponent : BuildingSkinComponent
{
    public Material material;
    public SkinnedMeshRenderer targetSkinnedMeshRenderer;

    public override void ForceSetSkin(bool value)
    {
        if (value)
        {
            targetSkinnedMeshRenderer.material = material;
        }
        OnComplete();
    }

    public override void SetSkin(bool value)
    {
        if (value)
        {
            targetSkinnedMeshRenderer.material = material;
        }
        base.SetSkin(value);
    }
}
