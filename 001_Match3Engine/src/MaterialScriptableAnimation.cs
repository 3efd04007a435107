/*
 * Switches a sprite to _material and builds a BuildingMaterialAnimation that drives the material
 * parameter _animParam from _startValue to _endValue after a delay. Both the delay and the
 * duration are scaled by durationMultiplier.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MaterialAnimation", menuName = "Scriptable Objects/Building Animations/MaterialAnimation")]
public class MaterialScriptableAnimation : ScriptableAnimation
{
    [SerializeField] protected Color _color;
    [SerializeField] protected Material _material;
    [SerializeField] protected float _duration;
    [SerializeField] protected string _animParam;
    [SerializeField] protected float _startValue;
    [SerializeField] protected float _endValue;
    [SerializeField] protected bool _setOriginalMat;
    [SerializeField] private float _delay;
    [SerializeField] private MovementType _movementType;
    private Material _originMaterial;

    /// <summary>
    /// Reports the unscaled length, so any durationMultiplier is not applied to this value.
    /// </summary>
    public override float CalculateDuration()
    {
        return _delay + _duration;
    }

    public override IBuildingAnimation CreateAnimation(CachedGameObject cgo, ScriptableAnimationParams animParams, float durationMultiplier = 1)
    {
        float delay = _delay * durationMultiplier;
        // The current shared material is saved before the switch so the animation can receive it
        // together with _setOriginalMat. The field is overwritten on each call.
        _originMaterial = cgo.spriteRenderer.sharedMaterial;
        cgo.spriteRenderer.sharedMaterial = _material;

        return new BuildingMaterialAnimation(cgo, _duration * durationMultiplier, _animParam, _startValue, _endValue, delay, _setOriginalMat, _originMaterial);
    }

    public override void Reset(CachedGameObject cgo)
    {
    }
}
