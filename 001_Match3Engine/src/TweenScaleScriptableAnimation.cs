/*
 * Scales between the cached startScale and a target. The target is _scale itself, or, when
 * _relative is set, startScale multiplied by _scale component by component. CreateTween, GetAction
 * and Reset each compute this target, so all three must change together.
 */
using DG.Tweening;
using UnityEngine;

[CreateAssetMenu(fileName = "TweenScale", menuName = "Scriptable Objects/Building Animations/Tween Scale")]
public class TweenScaleScriptableAnimation : TweenScriptableAnimation
{
    [SerializeField] private Vector3 _scale;
    [SerializeField] private MovementType _movementType;
    [SerializeField] private bool _relative;

    protected override Tween CreateTween(CachedGameObject cgo, float durationMultiplier = 1)
    {
        if (_movementType == MovementType.To)
        {
            // Example: startScale (2,2,1) with _scale (1.5,1.5,1) gives a target of (3,3,1) when
            // relative and (1.5,1.5,1) when absolute.
            return cgo.gameObject.transform.DOScale(_relative ? Vector3.Scale(cgo.startScale, _scale) : _scale, _duration * durationMultiplier);
        }
        else
        {
            return cgo.gameObject.transform.DOScale(cgo.startScale, _duration * durationMultiplier);
        }
    }

    protected override void GetAction(ISpecialTweenTarget target, float t)
    {
        float k = Evaluate(t);
        CachedGameObject myTarget = target as CachedGameObject;

        if (_movementType == MovementType.To)
        {
            // This uses the same target as the tween, reached at k 1. Vector3.Lerp clamps k to
            // 0..1.
            myTarget.gameObject.transform.localScale = Vector3.Lerp(myTarget.startScale, _relative ? Vector3.Scale(myTarget.startScale, _scale) : _scale, k);
        }
        else
        {
            myTarget.gameObject.transform.localScale = Vector3.Lerp(_relative ? Vector3.Scale(myTarget.startScale, _scale) : _scale, myTarget.startScale, k);
        }
    }

    public override void Reset(CachedGameObject cgo)
    {
        if (_movementType == MovementType.To)
        {
            cgo.gameObject.transform.localScale = cgo.startScale;

        }
        else
        {
            // The other direction starts at the target and ends at startScale.
            cgo.gameObject.transform.localScale = _relative ? Vector3.Scale(cgo.startScale, _scale) : _scale;
        }
    }

}
