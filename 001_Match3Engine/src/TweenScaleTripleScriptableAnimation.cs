/*
 * Scales with a separate easing curve for each axis. Unlike the single-curve scale asset, _scale
 * is always an absolute target, with no relative option. CreateAnimation builds three paused
 * DOTween single-axis scales that share the scaled duration and delay, and wraps them in a
 * BuildingMultiTweener. GetAction reproduces the motion from the per-axis fractions returned by
 * Evaluate. Reset puts the object at the starting scale for the chosen direction.
 */
using DG.Tweening;
using UnityEngine;

[CreateAssetMenu(fileName = "TweenScaleTriple", menuName = "Scriptable Objects/Building Animations/Tween Scale Triple")]
public class TweenScaleTripleScriptableAnimation : TweenTripleScriptableAnimation
{
    [SerializeField] private Vector3 _scale;
    [SerializeField] private MovementType _movementType;

    /// <summary>
    /// This gives the same unscaled sum as the base class.
    /// </summary>
    public override float CalculateDuration()
    {
        return _delay + _duration;
    }

    public override IBuildingAnimation CreateAnimation(CachedGameObject cgo, ScriptableAnimationParams animParams, float durationMultiplier = 1)
    {
        // A To scale ends at _scale. The other type ends at startScale, after Reset has set
        // _scale.
        Vector3 scaleTo = _movementType == MovementType.To ? _scale : cgo.startScale;
        // The tweens stay paused until BuildingMultiTweener drives them. Each axis gets its own
        // curve.
        var tweens = new Tween[] {
            cgo.gameObject.transform.DOScaleX(scaleTo.x, _duration * durationMultiplier).SetDelay(_delay * durationMultiplier).SetEase(_ease, _easeCurveX.curve).Pause(),
            cgo.gameObject.transform.DOScaleY(scaleTo.y, _duration * durationMultiplier).SetDelay(_delay * durationMultiplier).SetEase(_ease, _easeCurveY.curve).Pause(),
            cgo.gameObject.transform.DOScaleZ(scaleTo.z, _duration * durationMultiplier).SetDelay(_delay * durationMultiplier).SetEase(_ease, _easeCurveZ.curve).Pause()
        };
        return new BuildingMultiTweener(tweens);
    }

    public override void Reset(CachedGameObject cgo)
    {
        if (_movementType == MovementType.To)
        {
            cgo.gameObject.transform.localScale = cgo.startScale;

        }
        else
        {
            cgo.gameObject.transform.localScale = _scale;
        }
    }

    protected override void GetAction(ISpecialTweenTarget target, float t)
    {
        // Example: with startScale (1,1,1), _scale (2,3,1) and k (0.5,0.5,0), a To scale gives
        // (1.5,2,1).
        Vector3 k = Evaluate(t);
        CachedGameObject myTarget = target as CachedGameObject;
        if (_movementType == MovementType.To)
        {
            float x = Mathf.Lerp(myTarget.startScale.x, _scale.x, k.x);
            float y = Mathf.Lerp(myTarget.startScale.y, _scale.y, k.y);
            float z = Mathf.Lerp(myTarget.startScale.z, _scale.z, k.z);
            myTarget.gameObject.transform.localScale = new Vector3(x, y, z);

        }
        else
        {
            float x = Mathf.Lerp(_scale.x, myTarget.startScale.x, k.x);
            float y = Mathf.Lerp(_scale.y, myTarget.startScale.y, k.y);
            float z = Mathf.Lerp(_scale.z, myTarget.startScale.z, k.z);
            myTarget.gameObject.transform.localScale = new Vector3(x, y, z);
        }
    }

}
